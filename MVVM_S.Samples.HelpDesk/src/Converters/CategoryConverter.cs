using System;
using System.Windows.Data;
using System.Linq;
using System.Windows;
using MVVM_S.Samples.HelpDesk.Web.Models;
using MVVM_S.Samples.HelpDesk.ViewModels;

namespace MVVM_S.Samples.HelpDesk.Converters
{
    /// <summary>
    /// Turns a CategoryID string into its CategoryName using the LookupsViewModel's CategoryList.
    /// </summary>
    public class CategoryConverter : IValueConverter
    {
        //storing this code the first time so you don't have to look it up all the time
        private PagedCollectionView lookupCollection;

        /// <summary>
        /// For the Ticket to get the entity
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Looked up once and cached; the "LookupsVM" resource must exist before the first
            // conversion.
            if (lookupCollection == null)
            {
                var lookupsViewModel = (LookupsViewModel)Application.Current.Resources["LookupsVM"];
                lookupCollection = lookupsViewModel.CategoryList;
            }

            // An ID with no category in the list, such as one converted before the lookups load,
            // passes through unchanged, as do non-string values. SingleOrDefault throws if more
            // than one category has the ID.
            if (value is string)
            {
                Category category = lookupCollection.Cast<Category>().SingleOrDefault(c => c.CategoryID.Equals(value));
                return category != null ? category.CategoryName : value;
            }
            else
                return value;
        }

        /// <summary>
        /// One-way only; a two-way binding with this converter throws on write.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
