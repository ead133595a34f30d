using System;
using Sage.PL.JPK.Model.Implementation;

namespace Sage.PL.JPK.UI.Converters
{
    public partial class JpkStatusConverter
    {
        /// <summary>
        /// Reads the record's date text (yyyy-MM-dd or dd.MM.yyyy, any time part dropped) in place;
        /// unparsable text gives DateTime.MinValue.
        /// </summary>
        private static unsafe DateTime ParseJpkDate(in ATL.cf sentDate)
        {
            fixed (ATL.cf* text = &sentDate)
            {
                return JpkDateParser.ParseDate(CStringUtils.ToNetString(text));
            }
        }
    }
}
