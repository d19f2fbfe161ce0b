// Stand-in for the host CMS (Sitefinity): meta fields and searches on them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace Telerik.Cms.Engine
{
	public enum MetaValueTypes { ShortText, LongText, String, Integer, FloatingPoint, Boolean, DateTime, Guid }

	public enum SearchCondition { Equal, NotEqual, GreaterThan, GreaterThanEqual, LessThan, LessThanEqual, Like, In }

	public enum JoinType { AndAlso, OrElse }

	/// <summary>A meta field that a provider declares.</summary>
	public interface IMetaInfo
	{
		string Key { get; }
		MetaValueTypes ValueType { get; }
		bool Mandatory { get; }
	}

	public class MetaInfo : IMetaInfo
	{
		public MetaInfo(string key, MetaValueTypes valueType, bool mandatory)
		{
			this.Key = key;
			this.ValueType = valueType;
			this.Mandatory = mandatory;
		}

		public string Key { get; private set; }
		public MetaValueTypes ValueType { get; private set; }
		public bool Mandatory { get; private set; }
	}

	public interface IMetaSearchInfo
	{
		bool IsMatch(IContent content);
		JoinType Join { get; }
	}

	/// <summary>One condition on a meta field.</summary>
	public class MetaSearchInfo : IMetaSearchInfo
	{
		private MetaValueTypes valueType;
		private string key;
		private object value;
		private SearchCondition condition;

		public MetaSearchInfo(MetaValueTypes valueType, string key, object value)
			: this(valueType, key, value, SearchCondition.Equal, JoinType.AndAlso)
		{
		}

		public MetaSearchInfo(MetaValueTypes valueType, string key, object value, SearchCondition condition)
			: this(valueType, key, value, condition, JoinType.AndAlso)
		{
		}

		public MetaSearchInfo(MetaValueTypes valueType, string key, object value, SearchCondition condition, JoinType join)
		{
			this.valueType = valueType;
			this.key = key;
			this.value = value;
			this.condition = condition;
			this.Join = join;
		}

		public JoinType Join { get; private set; }
		public string Key { get { return this.key; } }
		public object Value { get { return this.value; } }
		public SearchCondition Condition { get { return this.condition; } }

		/// <summary>Whether the item's field meets the condition; Like takes % as any text, In a list of values.</summary>
		public bool IsMatch(IContent content)
		{
			object actual = this.key == "ParentID" ? content.ParentID : content.GetMetaData(this.key);
			object expected = this.value;
			if (this.valueType == MetaValueTypes.DateTime && "#now".Equals(expected))
				expected = DateTime.Now;
			if (this.condition == SearchCondition.Like)
				return actual != null && expected != null && System.Text.RegularExpressions.Regex.IsMatch(actual.ToString(),
					"^" + System.Text.RegularExpressions.Regex.Escape(expected.ToString()).Replace("%", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			if (this.condition == SearchCondition.In)
				return actual != null && ((IEnumerable)expected).Cast<object>().Any(v => string.Equals(v.ToString(), actual.ToString(), StringComparison.OrdinalIgnoreCase));
			int cmp;
			if (actual == null || expected == null)
				cmp = actual == expected ? 0 : (actual == null ? -1 : 1);
			else if (actual is IComparable && actual.GetType() == expected.GetType())
				cmp = ((IComparable)actual).CompareTo(expected);
			else if (actual is IComparable && !(actual is string))
				cmp = ((IComparable)actual).CompareTo(Convert.ChangeType(expected, actual.GetType()));
			else
				cmp = string.Compare(actual.ToString(), expected.ToString(), StringComparison.OrdinalIgnoreCase);
			switch (this.condition)
			{
				case SearchCondition.NotEqual: return cmp != 0;
				case SearchCondition.GreaterThan: return cmp > 0;
				case SearchCondition.GreaterThanEqual: return cmp >= 0;
				case SearchCondition.LessThan: return cmp < 0;
				case SearchCondition.LessThanEqual: return cmp <= 0;
				default: return cmp == 0;
			}
		}

		/// <summary>Whether an item meets all the given conditions, joined as each one says.</summary>
		public static bool Matches(IContent content, IMetaSearchInfo[] filter)
		{
			if (filter == null || filter.Length == 0)
				return true;
			bool result = filter[0].IsMatch(content);
			for (int i = 1; i < filter.Length; i++)
			{
				if (filter[i].Join == JoinType.OrElse)
					result = result || filter[i].IsMatch(content);
				else
					result = result && filter[i].IsMatch(content);
			}
			return result;
		}
	}

	/// <summary>A property of a content item that reads and writes one of its meta fields.</summary>
	public class ContentPropertyDescriptor : PropertyDescriptor
	{
		private IMetaInfo info;

		public ContentPropertyDescriptor(IMetaInfo info)
			: base(info.Key, null)
		{
			this.info = info;
		}

		public override Type ComponentType { get { return typeof(IContent); } }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType
		{
			get { return this.info.ValueType == MetaValueTypes.DateTime ? typeof(DateTime) : typeof(object); }
		}
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }

		public override object GetValue(object component)
		{
			return ((IContent)component).GetMetaData(this.info.Key);
		}

		public override void SetValue(object component, object value)
		{
			((IContent)component).SetMetaData(this.info.Key, value);
		}
	}
}
