/*
 * Lets the list control host children at design time and removes its Items property from the
 * designer's property listings.
 */
using System.Windows.Forms.Design;

namespace Microsoft.WinControls.Default.CheckBoxList
{
    public class CheckBoxListExDesigner : ParentControlDesigner
    {
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            base.PreFilterProperties(properties);
            properties.Remove("Items");
        }
    }
}
