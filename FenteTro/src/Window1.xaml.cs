using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PhotoDemo;

namespace FenteTro
{
    /// <summary>
    /// The main window: shows the view of the current navigation node and sets the program's parts
    /// going.
    /// </summary>
    public partial class Window1 : Window
    {
        private Manager _Manager;
        private ImageFolder _view;

        public Window1()
        {
            InitializeComponent();
            _Manager = new Manager(this);

            DisplayModeBox.ItemsSource = new MyNavigationNode.DisplayState[] {
                MyNavigationNode.DisplayState.Home, MyNavigationNode.DisplayState.Overview,
                MyNavigationNode.DisplayState.FolderGroupPreview, MyNavigationNode.DisplayState.FolderPreview,
                MyNavigationNode.DisplayState.FolderGroup, MyNavigationNode.DisplayState.OneFolder };
            DisplayModeBox.SelectedItem = MyNavigationNode.DisplayState.FolderPreview;
            FillSkinMenu();
            ShowView();

            if (_Manager._ApplicationManager._checkUpdateBool)
                _Manager._ApplicationManager.CheckUpdate_Auto();
        }

        private void ShowView()
        {
            _view = _Manager.GetView();
            ViewItems.ItemsSource = _view.Folders;
            BackButton.ToolTip = string.Join("\n", _Manager._navThread.ToHistoryString());
            ForwardButton.ToolTip = string.Join("\n", _Manager._navThread.ToFutureString());
        }

        private void Navigate(MyNavigationNode node)
        {
            _Manager._navThread.Add(node);
            _Manager._currentNavNode = node;
            ShowView();
        }

        /// <summary>
        /// Previous and Next give null at either end of the history, and the window stays where it
        /// is.
        /// </summary>
        private void Move(MyNavigationNode node)
        {
            if (node == null)
                return;
            _Manager._currentNavNode = node;
            ShowView();
        }

        private void Folder_Click(object sender, RoutedEventArgs e)
        {
            Navigate(new MyNavigationNode((string)((Button)sender).Tag, (MyNavigationNode.DisplayState)DisplayModeBox.SelectedItem));
        }
        private void Home_Click(object sender, RoutedEventArgs e)
        {
            Navigate(new MyNavigationNode("", MyNavigationNode.DisplayState.Home));
        }
        private void Back_Click(object sender, RoutedEventArgs e) { Move(_Manager._navThread.Previous()); }
        private void Forward_Click(object sender, RoutedEventArgs e) { Move(_Manager._navThread.Next()); }

        private void FillSkinMenu()
        {
            foreach (string listName in new string[] { "Background", "Button", "Textbox", "Other" })
            {
                MenuItem listItem = new MenuItem { Header = listName };
                string[] skinNames = _Manager._SkinManager.GetSkinNames(listName);
                for (int i = 0; i < skinNames.Length; i++)
                {
                    MenuItem skinItem = new MenuItem { Header = skinNames[i], IsChecked = i == _Manager._SkinManager.GetSkinIndex(listName) };
                    int index = i;
                    skinItem.Click += delegate
                    {
                        _Manager._SkinManager.SetSkinIndex_load(listName, index);
                        foreach (MenuItem item in listItem.Items)
                            item.IsChecked = item == skinItem;
                    };
                    listItem.Items.Add(skinItem);
                }
                SkinMenu.Items.Add(listItem);
            }
        }

        private void SlideShow_Click(object sender, RoutedEventArgs e)
        {
            Collection<string> paths = new Collection<string>();
            foreach (ImageFolder folder in _view.Folders)
                foreach (ImageFile image in folder.Images)
                    paths.Add(image.SourcePath);
            // The slideshow needs at least one image.
            if (paths.Count > 0)
                new Window_SlideShow_temp(paths).Show();
        }

        private void CheckUpdate_Click(object sender, RoutedEventArgs e) { _Manager._ApplicationManager.CheckUpdate_Manual(); }
        private void About_Click(object sender, RoutedEventArgs e) { new Form_About().ShowDialog(); }

        /// <summary>
        /// The thumb threads are foreground threads, so the process ends only once they stop.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            _Manager._WindowManager.SetPropertiesMain();
            _Manager.WriteAll();
            _Manager._ThumbManager.StopThreads();
        }
    }
}
