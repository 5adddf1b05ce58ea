/*
 * Builds the module menu page. The constructor reads the stored role ID and starts an asynchronous
 * request for that role's modules. Meanwhile it fills the list with the built-in sample groups
 * from Menus.All. When the server replies, its module list replaces the sample groups as the
 * list's items; a role ID of zero or less sends the user to the login page instead. Group headers
 * toggle a shared Expanded flag, and UpdateListContent rebuilds a filtered copy of the groups, so
 * only expanded groups show their submenus.
 */
namespace ZensaVik.Views {
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using Newtonsoft.Json;
    using ZensaVik.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModulesMaster : ContentPage
{

        /// <summary>
        /// Order matters here: GetModules runs up to its first await and returns, so
        /// UpdateListContent below sets the sample groups first, and the finished request later
        /// overwrites ItemsSource with the server's modules. The Role_ID key must already be in
        /// Application.Current.Properties; a stored null converts to 0, which GetModules treats as
        /// logged out.
        /// </summary>
        public ModulesMaster ()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            BindingContext = new ModulesMasterViewModel();

            object roleId = Application.Current.Properties["Role_ID"];
            GetModules(Convert.ToInt64(roleId));

            // _allGroups refers to the one static collection shared by every instance, so a group
            // expanded on one page is still expanded on the next.
            _allGroups = Menus.All;
            UpdateListContent();
        }
        public ListView ListView;
        
        private System.Collections.ObjectModel.ObservableCollection<ZensaVik.Views.ModulesMaster.Menus> _allGroups;
        
        /// <summary>
        /// Rebuilt by each UpdateListContent call and bound to the list; its order matches
        /// _allGroups, which HeaderTapped relies on.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ZensaVik.Views.ModulesMaster.Menus> _expandedGroups;

        public class Submenu
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public string Icon { get; set; }

            public Submenu (){}
        }
        class SubmenuImageCell : ImageCell
        {
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();

                Submenu item = (Submenu)BindingContext;
            }
        }
        /// <summary>
        /// A titled group of submenus that the grouped list binds to. Expanded and StateIcon drive
        /// the header, and MenuCount lets a collapsed copy still report its source group's size.
        /// Re-listing INotifyPropertyChanged makes bindings that subscribe through the interface
        /// receive this class's own PropertyChanged event.
        /// </summary>
        public class Menus : System.Collections.ObjectModel.ObservableCollection<Submenu>, System.ComponentModel.INotifyPropertyChanged
        {
            bool _expanded;

            public string Title { get; set; }
            /// <summary>
            /// For example, the copy of Fees made by UpdateListContent gets MenuCount 4 and shows
            /// "Fees (4)" even while it holds no items.
            /// </summary>
            public string TitleWithItemCount => string.Format("{0} ({1})", Title, MenuCount);
            public string ShortName { get; set; }

            public bool Expanded
            {
                get
                {
                    return _expanded;
                }

                set
                {
                    // Notifies only on a real change; StateIcon is raised too because it is
                    // computed from Expanded and has no setter of its own.
                    if (_expanded != value)
                    {
                        _expanded = value;
                        OnPropertyChanged(nameof(Expanded));
                        OnPropertyChanged(nameof(StateIcon));
                    }
                }
            }

            public string StateIcon
            {
                get
                {
                    if (!Expanded)
                        return "arrow_d.png";

                    return "arrow_u.png";
                }
            }

            public int MenuCount { get; set; }

            public Menus(string title, bool expanded = false)
            {
                Title = title;
                Expanded = expanded;
            }

            public static System.Collections.ObjectModel.ObservableCollection<Menus> All { get; private set; }

            /// <summary>
            /// Runs once, so All is built a single time and shared; the collection initializers add
            /// each Submenu through the group's Add method.
            /// </summary>
            static Menus()
            {
                All = new System.Collections.ObjectModel.ObservableCollection<Menus>
                {
                    new Menus("Student Information")
                    {
                        new Submenu { Name = "Dashboard", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Profile", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Family Details", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Id Card", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Uploaded Documents", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                    },
                    new Menus("Class Information")
                    {
                        new Submenu { Name = "Dashboard", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "pear", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                    },
                    new Menus("Fees")
                    {
                        new Submenu { Name = "carrot", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "green bean", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "broccoli", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "peas", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                    },
                    new Menus("Examination")
                    {
                        new Submenu { Name = "Milk", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Cheese", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                        new Submenu { Name = "Ice Cream", Description = "Submenu descriptions if any", Icon = "arrow_r.png" },
                    },
                };
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged (string propertyName)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CommandParameter is a copy from _expandedGroups, so its index there is used on
        /// _allGroups, which works because UpdateListContent builds the copies in the same order.
        /// The flag is flipped on the source group and the copies are rebuilt so the change shows.
        /// A parameter not found gives index -1, and the indexer then throws.
        /// </summary>
        void HeaderTapped(object sender,EventArgs args)
        {
            int selectedIndex = _expandedGroups.IndexOf((Menus)((ImageButton)sender).CommandParameter);
            _allGroups[selectedIndex].Expanded = !_allGroups[selectedIndex].Expanded;
            UpdateListContent();
        }

        private void UpdateListContent ()
        {
            // A new collection each time, rather than clearing the old one, gives the list a new
            // ItemsSource to render.
            _expandedGroups = new System.Collections.ObjectModel.ObservableCollection<Menus>();
            foreach (Menus group in _allGroups)
            {
                // Copies keep the title and Expanded state, and get submenus only when expanded,
                // so a collapsed group is a header with no rows. With only Fees expanded, the
                // copies hold 0, 0, 4 and 0 submenus.
                Menus newGroup = new Menus(group.Title, group.Expanded);
                newGroup.MenuCount = group.Count;

                if (group.Expanded)
                {
                    foreach (Submenu submenu in group)
                    {
                        newGroup.Add(submenu);
                    }
                }

                _expandedGroups.Add(newGroup);
            }
            MenuItemsListView.ItemsSource = _expandedGroups;
        }


        public async void GetModules (long? Role_ID)
        {
            // The nullable comparison is lifted: null and 0 both fail it and take the login
            // branch. A null stored after LogOut arrives here as 0 through Convert.ToInt64 in the
            // constructor.
            if (Role_ID > 0)
            {
                // Any exception from the request, body read, deserializing or a missing User_Name
                // lands in the catch, which shows the connectivity message and leaves the sample
                // groups listed.
                try
                {
                    HttpClient client = new HttpClient();
                    string url = App.ApiUrl + "API/MobileApp_Api_Modules/GetAccessibleModules?Role_ID=";
                    HttpResponseMessage response = await client.GetAsync(url + Role_ID.ToString());
                    string json = await response.Content.ReadAsStringAsync();

                    List<ModulesMenuItem> menuItems = new List<ModulesMenuItem>();
                    // Each module becomes one flat row, so the list then shows plain modules
                    // rather than the grouped sample data.
                    foreach (Module_Master module in JsonConvert.DeserializeObject<List<Module_Master>>(json))
                    {
                        // Two icons are rewritten before display: the feedback icon file is
                        // swapped, and a module named LogOut gets LogOut.png whatever icon the
                        // server sent.
                        if (module.Module_Icon == "Student Feedback.png")
                        {
                            module.Module_Icon = "Feedback.png";
                        }
                        if (module.Module_Name == "LogOut")
                        {
                            module.Module_Icon = "LogOut.png";
                        }
                        menuItems.Add(new ModulesMenuItem { Title = module.Module_Name, Id = module.Module_Id, Module_Icon = module.Module_Icon });
                    }

                    MenuItemsListView.ItemsSource = menuItems;
                    Welcome.Text = "Welcome " + Application.Current.Properties["User_Name"].ToString() + "!!";
                }
                catch (Exception)
                {
                    Welcome.Text = "Dear User, please check your internet connection";
                }
            }
            else
            {
                // Same steps as the LogOut row in GetModuleDashboard: both IDs are cleared, then
                // the login page is shown modally.
                Application.Current.Properties["User_Id"] = null;
                Application.Current.Properties["Role_ID"] = null;
                NavigationPage loginPage = new NavigationPage(new LogIn());
                NavigationPage.SetHasBackButton(loginPage, false);
                await Navigation.PushModalAsync(new NavigationPage(loginPage));
            }
        }

        public async void GetModuleDashboard (object sender, ItemTappedEventArgs e)
        {
            ModulesMenuItem item = e.Item as ModulesMenuItem;
            // The sample groups' rows are submenus, which open nothing.
            if (item == null)
                return;
            // Rows are matched by module title. Every screen except LogOut opens only when the
            // stored Role_Name is Parent; other combinations do nothing. Most branches pass the
            // stored User_Id and AY_ID to the target page.
            IDictionary<string, object> properties = Application.Current.Properties;
            string roleName = properties["Role_Name"].ToString();

            if (item.Title == "Student Information" && roleName == "Parent")
            {
                NavigationPage page = new NavigationPage(new StudentInfo_Parent(Convert.ToInt32(properties["User_Id"]), Convert.ToInt64(properties["AY_ID"])));
                NavigationPage.SetHasBackButton(page, false);
                await Navigation.PushModalAsync(new NavigationPage(page));
            }
            else if (item.Title == "Attendance" && roleName == "Parent")
            {
                NavigationPage page = new NavigationPage(new Attendance_Parent(Convert.ToInt32(properties["User_Id"]), Convert.ToInt64(properties["AY_ID"])));
                NavigationPage.SetHasBackButton(page, false);
                await Navigation.PushModalAsync(new NavigationPage(page));
            }
            else if (item.Title == "Fees" && roleName == "Parent")
            {
                NavigationPage page = new NavigationPage(new Fees_Parent(Convert.ToInt32(properties["User_Id"]), Convert.ToInt64(properties["AY_ID"])));
                NavigationPage.SetHasBackButton(page, false);
                page.Title = "Fees";
                await Navigation.PushModalAsync(new NavigationPage(page));
            }
            else if (item.Title == "Notices" && roleName == "Parent")
            {
                // Notices takes the role and institution IDs rather than user and year IDs.
                NavigationPage page = new NavigationPage(new Notices(Convert.ToInt32(properties["Role_ID"]), Convert.ToInt64(properties["Inst_ID"])));
                await Navigation.PushModalAsync(new NavigationPage(page));
            }
            else if (item.Title == "Time Table" && roleName == "Parent")
            {
                NavigationPage page = new NavigationPage(new TimeTable_Parent(Convert.ToInt32(properties["User_Id"]), Convert.ToInt64(properties["AY_ID"])));
                // Unlike the other screens, Time Table is pushed onto the navigation stack, not
                // shown modally.
                await Navigation.PushAsync(new NavigationPage(page));
            }
            else if (item.Title == "LogOut")
            {
                properties["User_Id"] = null;
                properties["Role_ID"] = null;
                NavigationPage loginPage = new NavigationPage(new LogIn());
                NavigationPage.SetHasBackButton(loginPage, false);
                await Navigation.PushModalAsync(new NavigationPage(loginPage));
            }
        }

        /// <summary>
        /// Holds five placeholder rows, Page 1 to Page 5 with IDs 0 to 4. The constructor sets it
        /// as BindingContext, but the list's ItemsSource is set directly by UpdateListContent and
        /// GetModules.
        /// </summary>
        class ModulesMasterViewModel : System.ComponentModel.INotifyPropertyChanged
        {
            public System.Collections.ObjectModel.ObservableCollection<ModulesMenuItem> MenuItems { get; set; }
            public ModulesMasterViewModel ()
            {
                MenuItems = new System.Collections.ObjectModel.ObservableCollection<ModulesMenuItem>
                {
                    new ModulesMenuItem { Id = 0, Title = "Page 1" },
                    new ModulesMenuItem { Id = 1, Title = "Page 2" },
                    new ModulesMenuItem { Id = 2, Title = "Page 3" },
                    new ModulesMenuItem { Id = 3, Title = "Page 4" },
                    new ModulesMenuItem { Id = 4, Title = "Page 5" },
                };
            }
            #region INotifyPropertyChanged Implementation
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            void OnPropertyChanged ([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;

                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
    }
}
