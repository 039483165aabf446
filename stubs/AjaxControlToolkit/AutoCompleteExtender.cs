// Stand-in for AjaxControlToolkit.AutoCompleteExtender: suggests values for a TextBox from a page/web service method.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; } = 3;
    }
}
