/*
 * Shows the result of an update check: SetInfo fills in the message and link text, and clicking
 * the link hands its address to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace FenteTro
{
    /// <summary>
    /// Shows the result of an update check, with a link to the latest version.
    /// </summary>
    public partial class Window_NewUpdate : Window
    {
        public Window_NewUpdate()
        {
            InitializeComponent();
        }

        public void SetInfo(string info, string url)
        {
            InfoText.Text = info;
            UpdateLinkText.Text = url;
            Uri uri;
            // A URL that is not absolute still shows as text, but NavigateUri is left as it was.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                UpdateLink.NavigateUri = uri;
        }

        private void UpdateLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
        }

        private void Close_Click(object sender, RoutedEventArgs e) { Close(); }
    }
}
