// Stand-in for the host CMS (Sitefinity): content expiration and cache settings.
using System;

namespace Telerik.Caching
{
	public enum ExpirationOptions
	{
		Immediately,
		ExpiresAfter,
		When,
		ExpiresImmediately = Immediately,
		ExpiresOn = When
	}

	/// <summary>When served content expires: at once, after a number of seconds, or on a date.</summary>
	[Serializable]
	public class Expiration
	{
		public Expiration()
		{
			this.SetDefault();
		}

		public bool Enabled { get; set; }
		public ExpirationOptions Option { get; set; }
		/// <summary>Seconds (int) for ExpiresAfter, a DateTime for When.</summary>
		public object Value { get; set; }

		public bool IsDefault
		{
			get { return !this.Enabled && this.Option == ExpirationOptions.Immediately && Equals(this.Value, 0); }
		}

		public void SetDefault()
		{
			this.Enabled = false;
			this.Option = ExpirationOptions.Immediately;
			this.Value = 0;
		}
	}

	/// <summary>How long and where content is cached.</summary>
	public interface ICacheSettings
	{
		int Duration { get; set; }
		bool SlidingExpiration { get; set; }
	}
}
