using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxUMSOCXLib
{
	/// <summary>
	/// Helper class that implements the _DUmsocxEvents interface for the AxUmsocx wrapper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxUmsocxEventMulticaster : UMSOCXLib._DUmsocxEvents
	{
		
		/// <summary>
		/// Owning wrapper, assigned only in the constructor, so each sink serves one wrapper.
		/// </summary>
		private AxUmsocx parent;
		public AxUmsocxEventMulticaster(AxUmsocx parent)
		{
			this.parent = parent;
		}
		
	}
	
}
