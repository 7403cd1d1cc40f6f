namespace MVVM_S.Samples.HelpDesk.Converters {
    using MVVM_S.Samples.HelpDesk.ViewModels;
    using MVVM_S.Samples.HelpDesk.Web.Models;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Shows an office name in place of an office code. One-way only: ConvertBack always throws.
    /// </summary>
    public class OfficeConverter : IValueConverter {
        PagedCollectionView lookupCollection;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The lookup list is read from the "LookupsVM" application resource on first use and
            // cached. That resource must exist before the first conversion.
            if (this.lookupCollection == null) {
                var vm = (LookupsViewModel)Application.Current.Resources["LookupsVM"];
                this.lookupCollection = vm.OfficeList;
            }

            if (value is string) {
                // A code with no office in the list, such as one converted before the lookups load,
                // passes through unchanged. SingleOrDefault throws if more than one office has it.
                var office = this.lookupCollection.Cast<Office>().SingleOrDefault(o => o.OfficeID.Equals((string)value));
                return office != null ? office.OfficeName : value;
            } else {
                // Values that are not strings pass through unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
