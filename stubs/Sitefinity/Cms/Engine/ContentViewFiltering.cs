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
			return actual != null && this.Values.Contains(actual.ToString(), StringComparer.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return this.Condition == ContentFilter.Condition.In
				? this.Field + " IN (" + this.Value + ")"
				: this.Field + " = " + this.Value;
		}

		/// <summary>Reads statements written as "Field IN (a, b) AND Field = c".</summary>
		public static List<ContentFilterStatement> Parse(string expression)
		{
			List<ContentFilterStatement> result = new List<ContentFilterStatement>();
			foreach (string part in (expression ?? string.Empty).Split(new[] { " AND " }, StringSplitOptions.RemoveEmptyEntries))
			{
				int inAt = part.IndexOf(" IN (", StringComparison.OrdinalIgnoreCase);
				int eqAt = part.IndexOf(" = ", StringComparison.Ordinal);
				if (inAt > 0)
					result.Add(new ContentFilterStatement(part.Substring(0, inAt).Trim(), part.Substring(inAt + 5).TrimEnd().TrimEnd(')'), ContentFilter.Condition.In));
				else if (eqAt > 0)
					result.Add(new ContentFilterStatement(part.Substring(0, eqAt).Trim(), part.Substring(eqAt + 3).Trim(), ContentFilter.Condition.IsEqualTo));
			}
			return result;
		}
	}

	/// <summary>Adds and removes the filters of a content view.</summary>
	public class ContentFilterBuilder
	{
		private readonly ContentView view;

		public ContentFilterBuilder(ContentView view)
		{
			this.view = view;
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
