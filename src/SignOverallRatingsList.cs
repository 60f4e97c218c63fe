/*
 * Provides the sign overall ratings lookup, a SimpleLookup constructed with the table name
 * cgSignOverallRatings, and a rule method that checks a property's text against that lookup.
 */
using Csla;
using System;
using System.Windows.Forms;
using Csla.Core;
using QuateRio.Mobile.Core;
using Csla.Validation;
using System.ComponentModel;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class SignOverallRatingsList : SimpleLookup
    {
        private static string tableName = "cgSignOverallRatings";
        private static string fieldName = "Rating";
        private static string conceptualName = "Sign Overall Ratings";

        /// <summary>
        /// The constructor is private, so instances come only from GetList, which passes the table
        /// name held in the static field.
        /// </summary>
        private SignOverallRatingsList(string tableName) : base(tableName) { }

        public static SignOverallRatingsList GetList()
        {
            return new SignOverallRatingsList(tableName);
        }

        /// <summary>
        /// Empty text returns true; text not found in the lookup sets e.Description and returns
        /// false.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (val.Length > 0)
            {
                if (!SignOverallRatingsList.GetList().Contains(val))
                {
                    e.Description = e.PropertyName + " does not exist.";
                    return false;
                }
            }
            return true;
        }
    }
}
