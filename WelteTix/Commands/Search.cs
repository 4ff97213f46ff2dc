/*
 * Runs a text search started from a menu command and shows each hit in the current menu item's
 * search form. Execute resets the shared stop flag and the result count, then picks a search by
 * the "location" parameter. One search walks the file system under a folder the user picks in a
 * dialog shown on a separate STA thread. The other two search files or mail through
 * GoogleDesktopHelper, using reflection over an assembly loaded beside the executable. Every
 * search reports its hits as SearchItem values, checks the static IsProcessing flag so
 * StopSearching can end it early, and finishes with a completion or no-results message unless
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using WelteTix.Settings;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Threading;

namespace WelteTix.Commands
{
    /// <summary>
    /// A read-only pair shown as one hit. File hits hold the file name and full path; helper hits
    /// hold the Name and Description read from the result object.
    /// </summary>
    public class SearchItem
    {
        private string _Name, _Description;

        public SearchItem(string Name, string Description)
        {
            _Name = Name;
            _Description = Description;
        }

        public string Name { get { return _Name; } }
        public string Description { get { return _Description; } }
    }

    public class ListSearchItems : List<SearchItem>
    {
        public ListSearchItems()
        { }

        public ListSearchItems(SearchItem Item)
        {
            Add(Item);
        }
    }

    /// <summary>
    /// Carries the chosen folder back from the dialog thread. The event starts unsignaled, so a
    /// WaitOne on it blocks until the dialog thread calls Set.
    /// </summary>
    class OpenFolderDialogThreadParameters
    {
        internal AutoResetEvent ResetEvent { get { return _resetEvent; } }
        internal string SearchRootPath
        {
            get
            {
                return _searchRootPath;
            }
            set
            {
                _searchRootPath = value;
            }
        }

        AutoResetEvent _resetEvent = new AutoResetEvent(false);
        string _searchRootPath;
    }

    class OpenFolderDialogThread
    {
        /// <summary>
        /// Runs on the STA thread started by SearchFiles. The dialog's return value is ignored, so
        /// SelectedPath is read whether the user confirmed or cancelled. If the argument is not an
        /// OpenFolderDialogThreadParameters, nothing is shown and the event is never set.
        /// </summary>
        internal void DoOpenFolderDialog(object OpenFolderDialogParameters)
        {
            OpenFolderDialogThreadParameters Parameters = OpenFolderDialogParameters as OpenFolderDialogThreadParameters;

            if (Parameters != null)
            {
                FolderBrowserDialog folderBrowserDlg;

                folderBrowserDlg = new FolderBrowserDialog();

                folderBrowserDlg.ShowDialog();

                Parameters.SearchRootPath = folderBrowserDlg.SelectedPath;

                Parameters.ResetEvent.Set();
            }
        }
    }

    public static class GoogleDesktopHelper
    {
        public static void Initialization()
        {
            try
            {
                // The helper assembly must sit in the same folder as the executable; a load
                // failure clears all three fields instead of throwing.
                _GDHelperDLLPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\GoogleDesktopHelper.dll";

                _GDHelperDLL = Assembly.LoadFile(_GDHelperDLLPath);

                _IsInitialized = true;
            }
            catch (Exception)
            {
                _IsInitialized = false;

                _GDHelperDLLPath = "";

                _GDHelperDLL = null;
            }
            // The Register call is attempted even when loading failed; the null assembly then
            // throws, and the exception is swallowed.
            try
            {
                MethodInfo Register = GetRegisterMethod();
                Register.Invoke(GetGDSearchInstance(), null);
            }
            catch (Exception)
            { }
        }

        public static bool IsInitialized { get { return _IsInitialized; } }

        /// <summary>
        /// Every lookup below dereferences _GDHelperDLL, so each one throws when Initialization did
        /// not load the assembly; callers in Search catch that.
        /// </summary>
        internal static object GetGDSearchInstance()
        {
            return _GDHelperDLL.CreateInstance("GoogleDesktopHelper.GDSearch");
        }

        internal static MethodInfo GetSearchFileFirstMethod()
        {
            // GetType returns null for a missing type and GetMethod returns null for a missing
            // method, so either case surfaces later as an exception in the caller.
            Type GDSearchType = _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearch");
            return GDSearchType.GetMethod("SearchFileFirst");
        }

        internal static MethodInfo GetSearchFileNextMethod()
        {
            Type GDSearchType = _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearch");
            return GDSearchType.GetMethod("SearchFileNext");
        }

        internal static MethodInfo GetSearchMailFirstMethod()
        {
            Type GDSearchType = _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearch");
            return GDSearchType.GetMethod("SearchMailFirst");
        }

        internal static MethodInfo GetSearchMailNextMethod()
        {
            Type GDSearchType = _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearch");
            return GDSearchType.GetMethod("SearchMailNext");
        }

        static Type GetGDSearchResultType()
        {
            return _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearchResult");
        }

        /// <summary>
        /// Reads the property by reflection; "as string" yields null when the value is not a
        /// string.
        /// </summary>
        internal static string GetNamePropery(object Result)
        {
            Type GDSearchResultType = GetGDSearchResultType();
            return GDSearchResultType.UnderlyingSystemType.GetProperty("Name").GetValue(Result, null) as string;
        }

        internal static string GetDescriptionPropery(object Result)
        {
            Type GDSearchResultType = GetGDSearchResultType();
            return GDSearchResultType.UnderlyingSystemType.GetProperty("Description").GetValue(Result, null) as string;
        }

        static MethodInfo GetRegisterMethod()
        {
            Type GDSearchType = _GDHelperDLL.GetType("GoogleDesktopHelper.GDSearch");
            return GDSearchType.GetMethod("Register");
        }

        static bool _IsInitialized = false;
        static string _GDHelperDLLPath = "";
        static Assembly _GDHelperDLL = null;
    }

    /// <summary>
    /// IsProcessing is static, so StopSearching ends whatever search is running in any instance,
    /// while CountResults belongs to the instance and is reset by each Execute.
    /// </summary>
    public class Search : IMellanixCommand
    {
        static bool IsProcessing = true;
        int CountResults;
        public delegate void StopSearchingDelegate();

        public static void StopSearching()
        {
            IsProcessing = false;
        }

        /// <summary>
        /// Walks depth-first: the files of a folder are reported before its subfolders are entered.
        /// Each level swallows its own exceptions, so a folder that can't be listed skips only that
        /// subtree. IsProcessing is checked before every file and every subfolder so a stop takes
        /// effect quickly.
        /// </summary>
        void SearchInFolder(string Path, string Pattern, CommandItem commandData)
        {
            if (IsProcessing)
            {
                try
                {
                    DirectoryInfo DirInfo = new DirectoryInfo(Path);

                    try
                    {
                        FileInfo[] Files = DirInfo.GetFiles(Pattern, SearchOption.TopDirectoryOnly);

                        foreach (FileInfo File in Files)
                        {
                            if (!IsProcessing)
                                break;

                            // The count rises before the form call, so a hit whose display fails
                            // is still counted.
                            CountResults++;

                            try
                            {
                                commandData.CurrentMenuItem.ShowSearchFormSearchItem(new SearchItem(File.Name, File.FullName), false, "Searching...");
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        DirectoryInfo[] DirsInfo = DirInfo.GetDirectories("*", SearchOption.TopDirectoryOnly);

                        foreach (DirectoryInfo SubDirInfo in DirsInfo)
                        {
                            if (!IsProcessing)
                                break;
                            try
                            {
                                SearchInFolder(SubDirInfo.FullName, Pattern, commandData);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    catch (Exception)
                    { }
                }
                catch (Exception)
                { }
            }
        }

        void SearchFiles(string value, CommandItem commandData)
        {
            OpenFolderDialogThread ofd = new OpenFolderDialogThread();

            // FolderBrowserDialog needs an STA thread, so it gets its own thread whatever the
            // apartment of the caller.
            Thread t = new Thread(ofd.DoOpenFolderDialog);

            t.SetApartmentState(ApartmentState.STA);

            OpenFolderDialogThreadParameters Parameters = new OpenFolderDialogThreadParameters();

            t.Start(Parameters);

            // Blocks the calling thread until the dialog closes and the path is stored.
            Parameters.ResetEvent.WaitOne();

            // Directory.Exists is false for a null or empty path. Clearing IsProcessing in that
            // case makes Execute hide the search form.
            if (Directory.Exists(Parameters.SearchRootPath))
            {
                string Path;

                Path = Parameters.SearchRootPath;

                commandData.CurrentMenuItem.ShowSearchFormText("", true, "Searching...");

                // The typed text becomes a wildcard pattern, e.g. "rep" gives "*rep*", which
                // matches "report.doc".
                SearchInFolder(Path, "*" + value + "*", commandData);

                // A stopped search leaves without writing a final status.
                if (!IsProcessing)
                    return;

                if (CountResults > 0)
                {
                    commandData.CurrentMenuItem.ShowSearchFormText("", false, "Search completed. " + CountResults.ToString() + " items were found");
                }
                else
                {
                    commandData.CurrentMenuItem.ShowSearchFormText("", false, "No results found");
                }
            }
            else
            {
                IsProcessing = false;
            }
        }

        /// <summary>
        /// Follows a first/next protocol: SearchFirst starts the query and each SearchNext returns
        /// the next result, or null once the results run out. The loop ends on null or when
        /// IsProcessing is cleared.
        /// </summary>
        void SearchGD(string value, CommandItem commandData, MethodInfo SearchFirst, MethodInfo SearchNext)
        {
            commandData.CurrentMenuItem.ShowSearchFormText("", true, "Searching...");

            try
            {
                object GDSearch = GoogleDesktopHelper.GetGDSearchInstance();

                SearchFirst.Invoke(GDSearch, new object[] { value });
                
                object Result = null;

                do
                {
                    // A result whose name or description can't be read is skipped; a failing
                    // SearchNext leaves Result null and ends the loop.
                    try
                    {
                        Result = null;
                        Result = SearchNext.Invoke(GDSearch, null);

                        if (IsProcessing && Result != null)
                        {
                            string Name = GoogleDesktopHelper.GetNamePropery(Result);
                            string Description = GoogleDesktopHelper.GetDescriptionPropery(Result);

                            commandData.CurrentMenuItem.ShowSearchFormSearchItem(new SearchItem(Name, Description), false, "Searching...");                            
                            CountResults++;
                        }
                    }
                    catch (Exception)
                    { }
                }
                while (IsProcessing && Result != null);
            }
            catch (Exception)
            { }

            // Like SearchFiles, a stopped search writes no final status.
            if (IsProcessing)
            {
                if (CountResults > 0)
                {
                    commandData.CurrentMenuItem.ShowSearchFormText("", false, "Search completed. " + CountResults.ToString() + " items were found");
                }
                else
                {                    
                    commandData.CurrentMenuItem.ShowSearchFormText("", false, "No results found");
                }
            }
        }

        /// <summary>
        /// If the helper was not loaded, the method lookup throws here and the exception is caught
        /// before SearchGD runs, so no status text is shown.
        /// </summary>
        void SearchGDFiles(string value, CommandItem commandData)
        {
            try
            {
                MethodInfo SearchFirst = GoogleDesktopHelper.GetSearchFileFirstMethod();
                MethodInfo SearchNext = GoogleDesktopHelper.GetSearchFileNextMethod();
                SearchGD(value, commandData, SearchFirst, SearchNext);
            }
            catch (Exception)
            { }
        }

        void SearchGDMails(string value, CommandItem commandData)
        {
            try
            {
                MethodInfo SearchFirst = GoogleDesktopHelper.GetSearchMailFirstMethod();
                MethodInfo SearchNext = GoogleDesktopHelper.GetSearchMailNextMethod();
                SearchGD(value, commandData, SearchFirst, SearchNext);
            }
            catch (Exception)
            { }
        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            // StopSearching is invoked through the current thread's dispatcher before IsProcessing
            // is set back to true below.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke((StopSearchingDelegate)StopSearching, new object[] { });
            commandData.CurrentMenuItem.HideSearchFormText();

            IsProcessing = true;
            CountResults = 0;

            if (!string.IsNullOrEmpty(value))
            {
                string Location = "";
                // A missing or unknown location does nothing.
                commandData.Command_params.TryGetValue("location", out Location);
                // Lower-casing makes the match case-insensitive, e.g. "SearchFiles" matches
                // "searchfiles"; the ?? guards against TryGetValue leaving Location null.
                switch ((Location ?? string.Empty).ToLower())
                {
                    case "googledesktopmails":
                        SearchGDMails(value, commandData);
                        break;
                    case "googledesktopfiles":
                        SearchGDFiles(value, commandData);
                        break;
                    case "searchfiles":
                        SearchFiles(value, commandData);
                        break;
                }
            }
            else
            {
                commandData.CurrentMenuItem.ShowSearchFormText("", true, "No results found");
            }

            // IsProcessing is false here only if StopSearching ran during the search or
            // SearchFiles found no valid folder; in both cases the form text is hidden.
            if (!IsProcessing)
            {
                commandData.CurrentMenuItem.HideSearchFormText();
            }

            return null;
        }
    }
}
