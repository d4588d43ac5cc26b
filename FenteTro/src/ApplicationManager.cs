/*
 * Holds the application's navigation mode and update-check settings, saves them to and loads them
 * from a fixed XML fragment, and runs online version checks. Automatic and manual checks both go
 * through the nested AsyncVersionCheck. It fetches the latest version details on a
 * BackgroundWorker, then on completion compares them with the running assembly version and shows a
 * window chosen by the update level. The checker shares its in-progress flag, failure flag and
 * fetched result between the worker and its completion handler, and resets all three only after
 * any result dialog is closed.
 */
using System;
using System.Windows;
using System.Reflection;
using System.ComponentModel;
using System.Xml;

using System.ServiceModel;
using System.ServiceModel.Channels;
using FenteTro.LatestVersionWebService;


namespace FenteTro
{
    public class ApplicationManager : IXMLExportImport
    {
        /// <summary>
        /// One instance runs at most one check at a time; a CheckUpdate call made while a check is
        /// running, or while its result dialog is open, is ignored.
        /// </summary>
        public class AsyncVersionCheck
        {
            private class LatestVersionInfo
            {
                public string _versionNumber;
                public string _comment;
                public string _URL;
                public DateTime _date;
            }

            private BackgroundWorker _backgroundWorker;
            /// <summary>
            /// Set in the public CheckUpdate and cleared in the completion handler, so
            /// RunWorkerAsync is never called while the worker is busy, which BackgroundWorker
            /// would reject with an exception.
            /// </summary>
            private bool _isProcessing;
            /// <summary>
            /// Set by DoWork on any exception so the completion handler skips the comparison of
            /// partly filled data.
            /// </summary>
            private bool _isFailed;

            private Window_NewUpdate _WindowShowUpdates;
            private Window_NewUpdateChecking _WindowCheckingUpdates;

            /// <summary>
            /// Filled by DoWork and read on the completion path, then replaced after each check so
            /// values from one run never reach the next.
            /// </summary>
            private LatestVersionInfo _returnValue = new LatestVersionInfo();
            private bool _showError = true;
            private bool _showStatus = true;
            private int _checkUpdateLevel = 9;
        
            LatestVersionWebService.ServiceSoapClient _webService = new LatestVersionWebService.ServiceSoapClient();

            public AsyncVersionCheck()
            {
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            }

            /// <summary>
            /// Level, error and status flags are kept in fields because the worker and completion
            /// handlers read them later. With showStatus the checking window opens here on the
            /// calling thread and is closed in the completion handler.
            /// </summary>
            public void CheckUpdate(int checkUpdateLevel, bool showError, bool showStatus)
            {
                if (_isProcessing)
                    return;
                _isProcessing = true;
                _showError = showError;
                _showStatus = showStatus;
                _checkUpdateLevel = checkUpdateLevel;
                if(_showStatus)
                {
                    _WindowCheckingUpdates = new Window_NewUpdateChecking();
                    _WindowCheckingUpdates.Show();
                }
                _backgroundWorker.RunWorkerAsync();
            }

            private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    string applicationName = "ZENRETIX Photo Gallery";
                    // Four separate service calls; if one throws, the values fetched before it
                    // stay set, but _isFailed keeps them from being used.
                    _returnValue._versionNumber = _webService.LatestVersionNumber(applicationName);
                    _returnValue._date = _webService.LatestVersionDate(applicationName);
                    _returnValue._comment = _webService.LatestVersionComment(applicationName);
                    _returnValue._URL = _webService.LatestVersionURL(applicationName);
                }
                catch(Exception ex)
                {
                    if(_showError)
                        MessageBox.Show("Unable to retrieve latest version info online.\n" + "Please make sure you have internet connection or try again later.\n" + "\nError Detail:\n" + ex.ToString(), "Error", MessageBoxButton.OK);
                    _isFailed = true;
                }
            }

            /// <summary>
            /// BackgroundWorker raises this on the starting thread when that thread has a
            /// synchronization context, as a WPF UI thread does, so windows can be opened and
            /// closed here.
            /// </summary>
            private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (_showStatus)
                    _WindowCheckingUpdates.Close();

                if (!_isFailed)
                {
                    // Shows its dialog modally, so the flag resets below run only after the user
                    // closes it.
                    CheckUpdate(_checkUpdateLevel);
                }
                _isProcessing = false;
                _isFailed = false;
                _returnValue = new LatestVersionInfo();
            }

            /// <summary>
            /// Compares the dot-separated parts of the fetched and current versions from the first
            /// part down and builds the message for the first difference the level allows. Example:
            /// current 1.2.3 and latest 1.3.0 give sameFirst true and 2 &lt; 3, so level 2 or above
            /// reports the second-part update and level 1 shows nothing.
            /// </summary>
            private void CheckUpdate(int checkUpdateLevel)
            {
                string addtionalInfomation = "";
                addtionalInfomation += "Publish Date: " + _returnValue._date.ToShortDateString() + "\n";
                addtionalInfomation += "Comment: " + _returnValue._comment + "\n";

                // Each compared part must parse as an integer; the third part is read only when
                // the first two are equal.
                string[] latestVersion = _returnValue._versionNumber.Split('.');

                Form_About form = new Form_About();
                string[] currentVersion = form.AssemblyVersion.Split('.');

                // A lower part is compared only while the higher parts are equal, so a newer
                // current part, such as 3.0 against 2.9, is not reported as an update.
                bool sameFirst = int.Parse(currentVersion[0]) == int.Parse(latestVersion[0]);
                bool sameSecond = sameFirst && int.Parse(currentVersion[1]) == int.Parse(latestVersion[1]);
                if (checkUpdateLevel >= 1 && int.Parse(currentVersion[0]) < int.Parse(latestVersion[0]))
                {
                    addtionalInfomation = "Next Generation Available!\n" +
                        "\nContains New Major Features." +
                        "\nExtrememly Recommended to Update.\n" + "\n" +
                        addtionalInfomation;
                }
                else if (checkUpdateLevel >= 2 && sameFirst && int.Parse(currentVersion[1]) < int.Parse(latestVersion[1]))
                {
                    addtionalInfomation = "Mojor Update Available!\n" +
                        "\nContains New Features." +
                        "\nHighly Recommended to Update.\n" + "\n" +
                        addtionalInfomation;
                }
                else if (checkUpdateLevel >= 3 && sameSecond && int.Parse(currentVersion[2]) < int.Parse(latestVersion[2]))
                {
                    addtionalInfomation = "Minor Update Available!\n" +
                        "\nContains Bug Fix and Other Minor Tweeks." +
                        "\nLess Recommended to Update.\n" + "\n" +
                        addtionalInfomation;
                }
                else if (checkUpdateLevel > 3)
                {
                    addtionalInfomation = "Your Version is Up-To-Date.";
                }
                else
                {
                    addtionalInfomation = "";
                }

                // An empty message means there is nothing to report, so no window opens.
                if (addtionalInfomation != "")
                {
                    _WindowShowUpdates = new Window_NewUpdate();
                    _WindowShowUpdates.SetInfo(addtionalInfomation, _returnValue._URL);
                    _WindowShowUpdates.ShowDialog();
                }
            }
        }

        public const string _default_navigationMode = "Standard Mode";
        public const bool _default_checkUpdateBool = true;
        public const int _default_checkUpdateAfterDays = 7;
        /// <summary>
        /// A DateTime cannot be const, so this default is an instance field; its early value makes
        /// the first automatic check run at once.
        /// </summary>
        public DateTime _default_lastDateChecked = new DateTime(2000,1,1);
        public const int _default_checkUpdateLevel = 2;

        public string _navigationMode;
        public bool _checkUpdateBool;
        public int _checkUpdateAfterDays;
        public DateTime _lastDateChecked;
        public int _checkUpdateLevel;

        public AsyncVersionCheck _asyncChecker;

        public ApplicationManager()
        {
            _asyncChecker = new AsyncVersionCheck();
            ResetToDefault();
        }

        /// <summary>
        /// Returns while the last check plus the interval still lies in the future. Example:
        /// checked on day 1 with 7 days, calls before day 8 return here. Runs at the stored level
        /// with no status or error windows.
        /// </summary>
        public void CheckUpdate_Auto()
        {
            if (_lastDateChecked.AddDays(_checkUpdateAfterDays).CompareTo(DateTime.Now) > 0)
            {
                return;
            }
            _asyncChecker.CheckUpdate(_checkUpdateLevel, false, false);
            // The date is stamped when the check is requested, whether or not it later succeeds.
            _lastDateChecked = DateTime.Now;
        }

        public void CheckUpdate_Manual()
        {
            // Level 9 passes every threshold in the comparison, so any newer part or the
            // up-to-date text is shown, with status and error windows on.
            _asyncChecker.CheckUpdate(9, true, true);
            _lastDateChecked = DateTime.Now;
        }

        public override string ToString()
        {
            return ExportXML();
        }
        /// <summary>
        /// Values are concatenated without escaping, and the date uses DateTime.ToString with the
        /// current culture; ImportXML reads them back with the matching parsers.
        /// </summary>
        public string ExportXML()
        {
            string content = "<ApplicationManager>\r\n";
            content += "<_navigationMode>" + _navigationMode + "</_navigationMode>\r\n";
            content += "<_checkUpdateBool>" + _checkUpdateBool.ToString() + "</_checkUpdateBool>\r\n";
            content += "<_checkUpdateAfterDays>" + _checkUpdateAfterDays.ToString() + "</_checkUpdateAfterDays>\r\n";
            content += "<_lastDateChecked>" + _lastDateChecked.ToString() + "</_lastDateChecked>\r\n";
            content += "<_checkUpdateLevel>" + _checkUpdateLevel.ToString() + "</_checkUpdateLevel>\r\n";
            content += "</ApplicationManager>\r\n";
            return content;
        }
        /// <summary>
        /// Reads elements in exactly the order ExportXML writes them; ReadStartElement throws when
        /// a name does not match, so both methods must change together. Text that fails bool, int
        /// or DateTime parsing throws, and fields read before it keep their new values.
        /// </summary>
        public void ImportXML(XmlTextReader reader)
        {
            reader.ReadStartElement("ApplicationManager");
            reader.ReadStartElement("_navigationMode");
            _navigationMode = reader.ReadString();
            reader.ReadEndElement();
            reader.ReadStartElement("_checkUpdateBool");
            _checkUpdateBool = bool.Parse(reader.ReadString());
            reader.ReadEndElement();
            reader.ReadStartElement("_checkUpdateAfterDays");
            _checkUpdateAfterDays = int.Parse(reader.ReadString());
            reader.ReadEndElement();
            reader.ReadStartElement("_lastDateChecked");
            _lastDateChecked = DateTime.Parse(reader.ReadString());
            reader.ReadEndElement();
            reader.ReadStartElement("_checkUpdateLevel");
            _checkUpdateLevel = int.Parse(reader.ReadString());
            reader.ReadEndElement();
            reader.ReadEndElement();
        }
        /// <summary>
        /// The constructor calls this, so every setting has a value before any import.
        /// </summary>
        public void ResetToDefault()
        {
            _navigationMode = _default_navigationMode;
            _checkUpdateBool = _default_checkUpdateBool;
            _checkUpdateAfterDays = _default_checkUpdateAfterDays;
            _lastDateChecked = _default_lastDateChecked;
            _checkUpdateLevel = _default_checkUpdateLevel;
        }
    }
}
