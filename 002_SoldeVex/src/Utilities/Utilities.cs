using System.Windows.Forms;

namespace SoldeVex.Utilities
{
	/// <summary>
	/// Interface that must be implemented by Controls that provide the Help target
	/// </summary>
	public interface IApplHelp
	{
		/// <summary>
		/// Set-only, so the control receives the callback but cannot hand it back.
		/// </summary>
		SoldeVex.Utilities.HelpRequest HelpRequest {set;}
	}

	/// <summary>
	/// Interface that must be implemented by Controls that provide the Help target
	/// </summary>
	public interface IApplHelp2
	{
		SoldeVex.Utilities.HelpRequest2 HelpRequest {set;}
	}

	/// <summary>
	/// Interface that must be implemented for Child form represented within Project form 
	/// </summary>
	public interface IExtendedChild
	{
		SoldeVex.Windows.Utilities.RegistryEntry RegistryEntry {set;}
	}

	/// <summary>
	/// Implicit values run 0 to 3 in rising severity. Inserting or reordering members changes the
	/// stored numbers.
	/// </summary>
	public enum ReturnCodes
	{
		OK,
		Info,
		Warn,
		Error
	}

	public delegate bool HelpRequest(string controlName);

	public delegate bool HelpRequest2(string controlName, string targetName);
}

namespace SoldeVex.Windows.Utilities
{
	public delegate void PropertyEventHandler(object sender, PropertyEventArgs e);
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
	/// Interface that must be implemented for getting Callback for DataChange 
	/// </summary>
	public interface IPropertyExtensions
	{
		/// <summary>
		/// Accepts any object, but GetValue returns only a string whatever type was set.
		/// </summary>
		void SetValue(object value);

		string GetValue();
	}
}
