/*
 * Turns a user identifier into that user's display name for data binding. An int is matched
 * against UserID and a string against UserName, both looked up in the user list of the
 * application-level "LookupsVM" resource.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using MVVM_S.Samples.HelpDesk.ViewModels;
using MVVM_S.Samples.HelpDesk.Web.Models;
using System.Windows.Controls;

namespace MVVM_S.Samples.HelpDesk.Converters
{
    /// <summary>
    /// Accepts "UserID" as integer, UserName as string, or the Web.Models.User
    /// object, and returns the UserName.
    /// </summary>
    public class UserConverter : IValueConverter
    {
        /// <summary>
        /// Fetched from the resource on the first Convert call and kept afterwards, so if UserList
        /// is reassigned on the view model later, this keeps using the old collection.
        /// </summary>
        PagedCollectionView lookupCollection;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(lookupCollection == null)
            {
                LookupsViewModel vm = (LookupsViewModel) Application.Current.Resources["LookupsVM"];
                lookupCollection = vm.UserList;
            }

            if (value is int)
            {
                User user = lookupCollection.Cast<User>().FirstOrDefault( u => u.UserID == (int)value);
                if(user != null)
                    return user.DisplayName;
            }

            if (value is string)
            {
                User user = lookupCollection.Cast<User>().FirstOrDefault(u => u.UserName == (string)value);
                if (user != null)
                    return user.DisplayName;
            }

            // Unmatched input passes through unchanged: an int 7 with no user of UserID 7 comes
            // back as 7, and null or any other type is returned as given.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a binding that tries to write back ends here.
            throw new NotSupportedException();
        }
    }
}
