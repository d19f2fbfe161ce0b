namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// A button that opens a selector dialog whose result goes into its associated controls.
	/// </summary>
	public interface IButtonSelector
	{
		/// <summary>Gets or sets the address of the dialog.</summary>
		string WindowNavigateUrl { get; set; }

		/// <summary>Gets or sets the ids of the controls that receive the result, comma separated.</summary>
		string AssociatedControls { get; set; }
	}
}
