using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Windows.Forms;

namespace fenmeLia
{
    /// <summary>
    /// Refuses a date range longer than 180 days, from Value1 to Value2.
    /// </summary>
    public class DateRangeValidationRule : ValidationRule
    {
        public DateTime Value1 { get; set; }
        public DateTime Value2 { get; set; }

        public override bool Validate(Control control, object value) => (Value2 - Value1).TotalDays <= 180;
    }
}
