// Stand-in for the host CMS (Sitefinity): the filters of a content view, kept as its FilterExpression text:
// statements such as "ParentID IN (a, b) AND Category = Travel AND Name LIKE A% AND Publication_Date < #now".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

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

	/// <summary>What keeps a filter expression: a content view, an admin list, a selector.</summary>
	public interface IFilterableContentControl
	{
		string FilterExpression { get; set; }
	}

	/// <summary>A condition on a field of the items.</summary>
	[Serializable]
	public class ContentFilterStatement
	{
		private static readonly string[] Operators = { " IN (", " LIKE ", " >= ", " <= ", " = ", " > ", " < " };

		public ContentFilterStatement(string field, string value, ContentFilter.Condition condition)
			: this(field, value, condition, ContentFilter.JoinType.And)
		{
		}

		public ContentFilterStatement(string field, string value, ContentFilter.Condition condition, ContentFilter.JoinType join)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = condition == ContentFilter.Condition.In ? " IN (" : condition == ContentFilter.Condition.Like ? " LIKE " : " = ";
		}

		private ContentFilterStatement(string field, string op, string value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public string Field { get; private set; }
		public string Value { get; private set; }
		internal string Operator { get; private set; }

		public string[] Values
		{
			get { return this.Value.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToArray(); }
		}

		/// <summary>The condition as a search on the items' meta fields.</summary>
		public IMetaSearchInfo ToSearch()
		{
			switch (this.Operator)
			{
				case " IN (": return new MetaSearchInfo(MetaValueTypes.String, this.Field, this.Values, SearchCondition.In);
				case " LIKE ": return new MetaSearchInfo(MetaValueTypes.String, this.Field, this.Value, SearchCondition.Like);
				case " = ": return new MetaSearchInfo(MetaValueTypes.String, this.Field, this.Value, SearchCondition.Equal);
			}
			DateTime date;
			object value = DateTime.TryParseExact(this.Value, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) ? (object)date : this.Value;
			SearchCondition condition = this.Operator == " > " ? SearchCondition.GreaterThan : this.Operator == " >= " ? SearchCondition.GreaterThanEqual
				: this.Operator == " < " ? SearchCondition.LessThan : SearchCondition.LessThanEqual;
			return new MetaSearchInfo(value is DateTime || this.Value == "#now" ? MetaValueTypes.DateTime : MetaValueTypes.String, this.Field, value, condition);
		}

		internal static ContentFilterStatement FromSearch(MetaSearchInfo search)
		{
			string op;
			switch (search.Condition)
			{
				case SearchCondition.GreaterThan: op = " > "; break;
				case SearchCondition.GreaterThanEqual: op = " >= "; break;
				case SearchCondition.LessThan: op = " < "; break;
				case SearchCondition.LessThanEqual: op = " <= "; break;
				case SearchCondition.Like: op = " LIKE "; break;
				default: op = " = "; break;
			}
			string value = search.Value is DateTime ? ((DateTime)search.Value).ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(search.Value, CultureInfo.InvariantCulture);
			return new ContentFilterStatement(search.Key, op, value);
		}

		public override string ToString()
		{
			return this.Field + this.Operator + this.Value + (this.Operator == " IN (" ? ")" : string.Empty);
		}

		/// <summary>Reads the statements of a filter expression.</summary>
		public static List<ContentFilterStatement> Parse(string expression)
		{
			List<ContentFilterStatement> result = new List<ContentFilterStatement>();
			foreach (string part in (expression ?? string.Empty).Split(new[] { " AND " }, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (string op in Operators)
				{
					int at = part.IndexOf(op, StringComparison.OrdinalIgnoreCase);
					if (at > 0)
					{
						string value = part.Substring(at + op.Length).Trim();
						result.Add(new ContentFilterStatement(part.Substring(0, at).Trim(), op, op == " IN (" ? value.TrimEnd(')') : value));
						break;
					}
				}
			}
			return result;
		}

		public static string Join(IEnumerable<ContentFilterStatement> statements)
		{
			return string.Join(" AND ", statements.Select(s => s.ToString()).ToArray());
		}
	}

	/// <summary>Adds and removes the filters of a control's filter expression.</summary>
	public class ContentFilterBuilder
	{
		private readonly IFilterableContentControl control;

		public ContentFilterBuilder(IFilterableContentControl control)
		{
			this.control = control;
		}

		private List<ContentFilterStatement> Statements
		{
			get { return ContentFilterStatement.Parse(this.control.FilterExpression); }
		}

		/// <summary>Adds the statement, in place of any other on its field.</summary>
		public void AddFilter(ContentFilterStatement statement)
		{
			List<ContentFilterStatement> statements = this.Statements;
			statements.RemoveAll(s => s.Field == statement.Field);
			statements.Add(statement);
			this.control.FilterExpression = ContentFilterStatement.Join(statements);
		}

		public void AddFilter(MetaSearchInfo search)
		{
			List<ContentFilterStatement> statements = this.Statements;
			statements.Add(ContentFilterStatement.FromSearch(search));
			this.control.FilterExpression = ContentFilterStatement.Join(statements);
		}

		public void RemoveFilter(ContentFilterStatement statement)
		{
			List<ContentFilterStatement> statements = this.Statements;
			statements.RemoveAll(s => s.Field == statement.Field);
			this.control.FilterExpression = ContentFilterStatement.Join(statements);
		}

		/// <summary>The parent ids the items are filtered by; none when they are not.</summary>
		public Guid[] ParseParentsFilter()
		{
			ContentFilterStatement parents = this.Statements.FirstOrDefault(s => s.Field == "ParentID");
			return parents == null ? new Guid[0] : parents.Values.Select(v => new Guid(v)).ToArray();
		}

		/// <summary>The tag the items are filtered by ("Tag = name"); null when none.</summary>
		public string ParseTagFilter()
		{
			ContentFilterStatement tag = this.Statements.FirstOrDefault(s => s.Field == "Tag");
			return tag == null ? null : tag.Value;
		}

		/// <summary>The conditions on meta fields: every statement but the parents and the tag.</summary>
		public IMetaSearchInfo[] ParseMetaFieldsFilter()
		{
			return this.Statements.Where(s => s.Field != "ParentID" && s.Field != "Tag").Select(s => s.ToSearch()).ToArray();
		}

		public string GenerateCommaDelimitedString<T>(IEnumerable<T> items)
		{
			return string.Join(", ", items.Select(i => i.ToString()).ToArray());
		}
	}
}
