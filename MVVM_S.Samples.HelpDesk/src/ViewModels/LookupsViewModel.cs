using System.Windows.Data;
using System.ComponentModel;
using SL.MVVMS.RIA;
using MVVM_S.Samples.HelpDesk.Web.Models;
using MVVM_S.Samples.HelpDesk.Services;

namespace MVVM_S.Samples.HelpDesk.ViewModels
{
    /// <summary>
    /// Holds the category, office and user lookups in full and active-only views, sorted by name
    /// and loaded in one batch call.
    /// </summary>
    public class LookupsViewModel : ViewModel
    {
        //the service reference --> get all our data here
        private HelpdeskService dataService;

        public LookupsViewModel()
        {
            //initialize the service object
            dataService = new HelpdeskService();

            //setup the view's collection
            setupCategoryListCollection();
            // Each full list and its active list wrap the same entity set, so one load fills both.
            setupActiveCategoryListCollection();
            setupOfficeListCollection();
            setupActiveOfficeListCollection();
            setupUserListCollection();
            setupActiveUserListCollection();

            //load the data via the service --> note that we only have
            //to load these once and the LookupsViewModel will serve them up to any Views
            //you can have as many Views as you like, and they will all reference the same lookups
            loadAllLookups();
        }

        /// <summary>
        /// Expose the ActiveUserList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView ActiveUserList { get; private set; }

        /// <summary>
        /// Configure and setup the ActiveUserList CollectionView
        /// </summary>
        private void setupActiveUserListCollection()
        {
            // Shares dataService.Users with UserList; only the filter differs.
            ActiveUserList = new PagedCollectionView(dataService.Users);

            using (this.ActiveUserList.DeferRefresh())
            {
                this.ActiveUserList.SortDescriptions.Add(new SortDescription("DisplayName", ListSortDirection.Ascending));
                // Inside DeferRefresh, so the filter and sort are applied together in one refresh.
                this.ActiveUserList.Filter += delegate(object obj)
                {
                    // Non-User items are excluded, as are users whose Active is false.
                    var user = obj as User;
                    if (user == null)
                        return false;

                    if (user.Active)
                        return true;

                    return false;
                };
            }
        }

        /// <summary>
        /// Expose the UserList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView UserList { get; private set; }

        /// <summary>
        /// Configure and setup the UserList CollectionView
        /// </summary>
        private void setupUserListCollection()
        {
            UserList = new PagedCollectionView(dataService.Users);

            using (this.UserList.DeferRefresh())
            {
                this.UserList.SortDescriptions.Add(new SortDescription("DisplayName", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Loads all three lookups but refreshes only UserList.
        /// </summary>
        private void loadUserListCollection()
        {
            dataService.LoadLookups(() => { UserList.Refresh(); });
        }


        /// <summary>
        /// Expose the ActiveCategoryList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView ActiveCategoryList { get; private set; }

        /// <summary>
        /// Configure and setup the ActiveCategoryList CollectionView
        /// </summary>
        private void setupActiveCategoryListCollection()
        {
            ActiveCategoryList = new PagedCollectionView(dataService.Categories);

            using (this.ActiveCategoryList.DeferRefresh())
            {
                this.ActiveCategoryList.SortDescriptions.Add(new SortDescription("CategoryName", ListSortDirection.Ascending));
                this.ActiveCategoryList.Filter += delegate(object obj)
                {
                    var category = obj as Category;
                    // Non-Category items and inactive categories are both hidden.
                    if (category == null)
                        return false;

                    if (category.Active)
                        return true;

                    return false;
                };
            }
        }

        /// <summary>
        /// Expose the CategoryList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView CategoryList { get; private set; }

        /// <summary>
        /// Configure and setup the CategoryList CollectionView
        /// </summary>
        private void setupCategoryListCollection()
        {
            CategoryList = new PagedCollectionView(dataService.Categories);

            using (this.CategoryList.DeferRefresh())
            {
                this.CategoryList.SortDescriptions.Add(new SortDescription("CategoryName", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Like the other single-list loaders, this issues the whole lookups batch again.
        /// </summary>
        private void loadCategoryListCollection()
        {
            dataService.LoadLookups( () => { CategoryList.Refresh(); });
        }

        /// <summary>
        /// Expose the ActiveOfficeList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView ActiveOfficeList { get; private set; }

        /// <summary>
        /// Configure and setup the ActiveOfficeList CollectionView
        /// </summary>
        private void setupActiveOfficeListCollection()
        {
            ActiveOfficeList = new PagedCollectionView(dataService.Offices);

            using (this.ActiveOfficeList.DeferRefresh())
            {
                this.ActiveOfficeList.SortDescriptions.Add(new SortDescription("OfficeName", ListSortDirection.Ascending));
                this.ActiveOfficeList.Filter += delegate(object obj)
                {
                    var office = obj as Office;
                    // Rows that are not Office or not Active are filtered out.
                    if (office == null)
                        return false;

                    if (office.Active)
                        return true;

                    return false;
                };
            }
        }

        /// <summary>
        /// Expose the OfficeList CollectionView to the view. 
        /// </summary>
        public PagedCollectionView OfficeList { get; private set; }

        /// <summary>
        /// Configure and setup the OfficeList CollectionView
        /// </summary>
        private void setupOfficeListCollection()
        {
            OfficeList = new PagedCollectionView(dataService.Offices);

            using (this.OfficeList.DeferRefresh())
            {
                this.OfficeList.SortDescriptions.Add(new SortDescription("OfficeName", ListSortDirection.Ascending));
            }
        }

        private void loadOfficeListCollection()
        {
            dataService.LoadLookups( () => { OfficeList.Refresh(); });
        }

        /// <summary>
        /// Load all lookups, and refreshing all the Collections
        /// </summary>
        private void loadAllLookups()
        {
            // One batch for all lookups, so all six views refresh together when it completes.
            dataService.LoadLookups(
                () =>
                {
                    CategoryList.Refresh();
                    ActiveCategoryList.Refresh();
                    UserList.Refresh();
                    ActiveUserList.Refresh();
                    OfficeList.Refresh();
                    ActiveOfficeList.Refresh(); 
                    // Listeners match on this exact text.
                    Notifications.SendNotification(this, "Lookups Refreshed", null, null);
                });
        }
    }
}
