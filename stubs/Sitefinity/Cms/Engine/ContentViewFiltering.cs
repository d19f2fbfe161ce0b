// Stand-in for the host CMS (Sitefinity): the filters of a content view.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Cms.Engine.WebControls;

namespace Telerik.Cms.Engine.ContentViewFiltering
{
	public static class ContentFilter
	{
		public enum Condition
		{
			IsEqualTo,
			In,
			Like,
			Equal = IsEqualTo,
			eq = IsEqualTo,
			IsIn = In
		}

		public enum JoinType
		{
			And,
			AND = And
		}
	}

	/// <summary>A condition on a field of the items: equal to a value, or in a comma separated list.</summary>
	[Serializable]
	public class ContentFilterStatement
	{
		public ContentFilterStatement(string field, string value, ContentFilter.Condition condition)
			: this(field, value, condition, ContentFilter.JoinType.And)
		{
		}

		public ContentFilterStatement(string field, string value, ContentFilter.Condition condition, ContentFilter.JoinType join)
		{
			this.Field = field;
			this.Value = value;
			this.Condition = condition;
		}

		public string Field { get; private set; }
		public string Value { get; private set; }
		public ContentFilter.Condition Condition { get; private set; }

		public string[] Values
		{
			get { return this.Value.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToArray(); }
		}

		public bool IsMatch(IContent content)
		{
			object actual = this.Field == "ParentID" ? content.ParentID : content.GetMetaData(this.Field);
			if (this.Condition == ContentFilter.Condition.Like)
				return actual != null && actual.ToString().IndexOf(this.Value, StringComparison.OrdinalIgnoreCase) >= 0;
			return actual != null && this.Values.Contains(actual.ToString(), StringComparer.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			switch (this.Condition)
			{
				case ContentFilter.Condition.In: return this.Field + " IN (" + this.Value + ")";
				case ContentFilter.Condition.Like: return this.Field + " LIKE " + this.Value;
				default: return this.Field + " = " + this.Value;
			}
		}

		/// <summary>Reads statements written as "Field IN (a, b) AND Field = c AND Field LIKE d".</summary>
		public static List<ContentFilterStatement> Parse(string expression)
		{
			List<ContentFilterStatement> result = new List<ContentFilterStatement>();
			foreach (string part in (expression ?? string.Empty).Split(new[] { " AND " }, StringSplitOptions.RemoveEmptyEntries))
			{
				int inAt = part.IndexOf(" IN (", StringComparison.OrdinalIgnoreCase);
				int eqAt = part.IndexOf(" = ", StringComparison.Ordinal);
				int likeAt = part.IndexOf(" LIKE ", StringComparison.OrdinalIgnoreCase);
				if (likeAt > 0)
					result.Add(new ContentFilterStatement(part.Substring(0, likeAt).Trim(), part.Substring(likeAt + 6).Trim(), ContentFilter.Condition.Like));
				else if (inAt > 0)
					result.Add(new ContentFilterStatement(part.Substring(0, inAt).Trim(), part.Substring(inAt + 5).TrimEnd().TrimEnd(')'), ContentFilter.Condition.In));
				else if (eqAt > 0)
					result.Add(new ContentFilterStatement(part.Substring(0, eqAt).Trim(), part.Substring(eqAt + 3).Trim(), ContentFilter.Condition.IsEqualTo));
			}
			return result;
		}
	}

	/// <summary>What keeps filters: a content view, or an admin list.</summary>
	public interface IContentFilterHost
	{
		List<ContentFilterStatement> Statements { get; set; }
		List<IMetaSearchInfo> MetaFilters { get; }
	}

	/// <summary>Adds and removes the filters of a content view or admin list.</summary>
	public class ContentFilterBuilder
	{
		private readonly IContentFilterHost view;

		public ContentFilterBuilder(IContentFilterHost view)
		{
			this.view = view;
		}

		/// <summary>The tag the items are filtered by ("Tag = name"); null when none.</summary>
		public string ParseTagFilter()
		{
			ContentFilterStatement tag = this.view.Statements.FirstOrDefault(s => s.Field == "Tag");
			return tag == null ? null : tag.Value;
		}

		/// <summary>The conditions on meta fields: every statement but the parents and the tag.</summary>
		public IMetaSearchInfo[] ParseMetaFieldsFilter()
		{
			return this.view.Statements.Where(s => s.Field != "ParentID" && s.Field != "Tag")
				.Select(s => (IMetaSearchInfo)new MetaSearchInfo(MetaValueTypes.String, s.Field, s.Value, s.Condition == ContentFilter.Condition.Like ? SearchCondition.Like : SearchCondition.Equal))
				.Concat(this.view.MetaFilters)
				.ToArray();
		}

		public void AddFilter(ContentFilterStatement statement)
		{
			List<ContentFilterStatement> statements = this.view.Statements;
			statements.RemoveAll(s => s.Field == statement.Field);
			statements.Add(statement);
			this.view.Statements = statements;
		}

		public void AddFilter(IMetaSearchInfo search)
		{
			this.view.MetaFilters.Add(search);
		}

		public void RemoveFilter(ContentFilterStatement statement)
		{
			List<ContentFilterStatement> statements = this.view.Statements;
			statements.RemoveAll(s => s.Field == statement.Field);
			this.view.Statements = statements;
		}

		/// <summary>The parent ids the view is filtered by; none when it is not.</summary>
		public Guid[] ParseParentsFilter()
		{
			ContentFilterStatement parents = this.view.Statements.FirstOrDefault(s => s.Field == "ParentID");
			return parents == null ? new Guid[0] : parents.Values.Select(v => new Guid(v)).ToArray();
		}

		public string GenerateCommaDelimitedString<T>(IEnumerable<T> items)
		{
			return string.Join(", ", items.Select(i => i.ToString()).ToArray());
		}
	}
}
