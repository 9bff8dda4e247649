/*
 * Installs or updates a desktop program from a zip archive: it downloads the archive, closes the
 * running program, unpacks the files into place and starts the program again. Two entry points run
 * the same ordered steps. Window_Loaded runs them when a link file already sits in the cache
 * directory, and btnInstall_Click runs them after the user accepts the terms. The steps are
 * DownloadStart, then CloseApplication, then an extract step chosen by DownloadType, then
 * DeleteUpdate, then the first-run moves when FirstTime is set, and last StartApplication.
 * DownloadUrl, DownloadType and FirstTime are shared by several of these steps, so they must be
 * set before the steps begin. A one-second DispatcherTimer rotates two banner slides, and the
 * language combo box loads localized terms and banner text from files beside the executable.
 */
namespace UpdaterIS
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Linq;
    using System.Windows.Documents;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One client serves every download; DownloadStart attaches the progress handler to it
        /// before each call.
        /// </summary>
        WebClient wc = new WebClient();

        /// <summary>
        /// Static, so the last language chosen in the combo box is kept; btnInstall_Click writes it
        /// into the cache directory as the DefaultLanguage file.
        /// </summary>
        private static string ActiveLanguage = "English (United States)";

        /// <summary>
        /// Shared folder under the machine-wide application data folder; every cache path below is
        /// built from it, so changing it moves all of them.
        /// </summary>
        private static string CacheDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Waredot Antivirus";
        private string SoftwareUpdateFilePath = CacheDirectory + @"\software.st";
        private string DatabaseUpdateFilePath = CacheDirectory + @"\database.st";
        private string UpdateZipFilePath = CacheDirectory + @"\update.zip";
        /// <summary>
        /// Link file whose text is "url;type". If it exists at startup, the window goes straight
        /// into update mode, and DeleteUpdate removes it after the update.
        /// </summary>
        private string DownloadLinkFilePath = CacheDirectory + @"\dl.msb";
        private string DatabaseExtractionPath = CacheDirectory;
        /// <summary>
        /// Each logged failure overwrites this file with one timestamped line instead of appending
        /// to it.
        /// </summary>
        private string UpdateLogPath = AppDomain.CurrentDomain.BaseDirectory + @"\updater.log";
        private string DatabasePath = CacheDirectory + @"\database.dat";

        private string DownloadUrl = string.Empty;
        private string DownloadType = string.Empty;
        private bool FirstTime = false;
        private string xamlString = string.Empty;
        /// <summary>
        /// Holds the time of the last progress event, the total byte count and the bytes received
        /// so far, in that order, as set by DownloadProgressChanged.
        /// </summary>
        private Tuple<DateTime, long, long> DownloadingProgress = new Tuple<DateTime, long, long>(DateTime.MinValue, 0, 0);
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        private int TaskNumber = 0;
        private Random rn = new Random();

        /// <summary>
        /// Counters that dispatcherTimer_Tick advances once per second; ActiveSlide is always 1 or
        /// 2.
        /// </summary>
        private int SliderCount = 0;
        private int ScanningCount = 0;
        private int ActiveSlide = 1;

        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// When the link file exists, the whole update runs with no user input; otherwise the
        /// window waits for the terms checkbox and the install button. The timer starts only after
        /// the awaited update chain has returned.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the index raises cbLanguage_SelectionChanged, which loads the terms and
            // banner text for the first language.
            cbLanguage.SelectedIndex = 0;

            /* DRIVER BLOCK STARTED */
            if (File.Exists(DownloadLinkFilePath))
            {
                btnInstall.IsEnabled = false;
                chkTCAccept.IsEnabled = false;

                grdInstall.Visibility = Visibility.Collapsed;
                grdUpdate.Visibility = Visibility.Visible;

                var repData = File.ReadAllText(DownloadLinkFilePath);
                // Text without a semicolon leaves DownloadUrl empty, which leads to the "No Update
                // Found!" message and an exit. Example: "u;database" gives DownloadUrl "u" and
                // DownloadType "database"; any fields after a second semicolon are ignored.
                if (!string.IsNullOrEmpty(repData) && repData.Contains(";"))
                {
                    DownloadUrl = repData.Split(';')[0];
                    DownloadType = repData.Split(';')[1];

                    // An empty first field, as in ";x", falls back to a full software install and
                    // marks it as a first run, so the database move and the engine extraction also
                    // happen later.
                    if (string.IsNullOrEmpty(DownloadUrl))
                    {
                        DownloadUrl = "https://cloudapi.example/upload/updates/WAVF.zip";
                        DownloadType = "software";
                        FirstTime = true;
                    }
                }


                if (!string.IsNullOrEmpty(DownloadUrl))
                {
                    pbUpdater.IsIndeterminate = false;
                    pbUpdater.Maximum = 100;

                    #region Download 
                    // The order matters: the archive is fully downloaded before the running
                    // program is killed, and files are replaced only while it is closed. Each step
                    // ends the process itself when it fails.
                    await DownloadStart();
                    #endregion
                    #region Close Main App

                    lblDownloadStatus.Content = "Closing Main Application...";
                    await CloseApplication();

                    #endregion
                    #region Extract Files
                    lblDownloadStatus.Content = "Updating...";

                    // Any type other than "database" is handled as a software update.
                    if (DownloadType == "database")
                    {
                        await ExtractDatabaseUpdate();
                    }
                    else
                    {
                        await ExtractSoftwareUpdate();
                    }


                    #endregion
                    #region Delete Update
                    await DeleteUpdate();
                    #endregion
                    #region Start App

                    lblDownloadStatus.Content = "Starting Main Application...";

                    // Only a first run moves the bundled database and the engine archive from the
                    // install folder into the cache directory, after the software archive has put
                    // them there.
                    if (FirstTime)
                    {
                        await MoveDatabase();
                        await MoveAndExtractClamAV();
                    }

                    // RunApplication, called inside this step, calls Environment.Exit on both its
                    // success and failure paths, so the status and timer lines after this await
                    // are not reached in practice.
                    await StartApplication();
                    #endregion

                    lblDownloadStatus.Content = "All Done";
                }
                else
                {
                    MessageBox.Show("No Update Found!");
                    Environment.Exit(0);
                }
            }
            /* DRIVER BLOCK ENDED */

            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Runs once per second. Example: SliderCount goes 1, 2, 3; on the third tick it exceeds 2,
        /// so ActiveSlide is shown, ActiveSlide advances and the counter resets. Each slide
        /// therefore stays about three seconds, alternating 1, 2, 1.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            SliderCount++;
            ScanningCount++;

            if (SliderCount > 2)
            {
                ShowSlider(ActiveSlide);
                ActiveSlide++;
                if (ActiveSlide > 2)
                {
                    ActiveSlide = 1;
                }
                SliderCount = 0;
            }

            // rn.Next(5, 20) draws a fresh threshold from 5 to 19 on every tick, so the comparison
            // point changes each second.
            if (ScanningCount > rn.Next(5, 20) && TaskNumber > 0)
            {
                ScanningCount = 0;
            }
        }

        /// <summary>
        /// Any number other than 1 or 2 leaves both slides as they are.
        /// </summary>
        private void ShowSlider(int number)
        {
            if (number == 1)
            {
                Slide1.Visibility = Visibility.Visible;
                Slide2.Visibility = Visibility.Collapsed;
            }
            if (number == 2)
            {
                Slide1.Visibility = Visibility.Collapsed;
                Slide2.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Replaces any existing cache database with the one shipped beside the executable.
        /// File.Move throws when the target exists, which is why the old file is deleted first.
        /// Nothing happens if no database ships with the program.
        /// </summary>
        private async Task MoveDatabase()
        {
            await Task.Run(() =>
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\database.dat"))
                {
                    if (File.Exists(DatabasePath))
                    {
                        File.Delete(DatabasePath);
                    }

                    File.Move(AppDomain.CurrentDomain.BaseDirectory + @"\database.dat", DatabasePath);
                }
            });
        }

        /// <summary>
        /// Extracts the bundled engine archive into the cache directory only when clamd.exe is not
        /// already in its engine folder, and deletes the archive after extracting. If the engine is
        /// already present, the zip is left where it is.
        /// </summary>
        private async Task MoveAndExtractClamAV()
        {
            await Task.Run(() =>
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\engine.zip"))
                {
                    if (File.Exists(CacheDirectory + @"\engine\clamd.exe"))
                    {
                        return;
                    }
                    else
                    {
                        ZipFile.ExtractToDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\engine.zip", CacheDirectory);
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\engine.zip");
                    }
                }
            });
        }
        /// <summary>
        /// Kills every process with the matching name, then waits three seconds so the killed
        /// processes have time to exit before their files are deleted or overwritten.
        /// </summary>
        private async Task CloseApplication()
        {
            await Task.Run(() =>
            {
                foreach (Process proc in Process.GetProcessesByName("Lanbevik Antivirus"))
                {
                    proc.Kill();
                }
            });
            await Task.Delay(3000);
        }

        /// <summary>
        /// On runs that are not first runs, writes an "OK" marker file named for the update type
        /// into the cache directory before the launch; first runs write no marker.
        /// </summary>
        private async Task StartApplication()
        {
            await Task.Run(() =>
            {
                if (!FirstTime)
                {
                    if (!string.IsNullOrEmpty(DownloadType) && DownloadType == "software")
                    {
                        File.WriteAllText(SoftwareUpdateFilePath, "OK");
                    }

                    if (!string.IsNullOrEmpty(DownloadType) && DownloadType == "database")
                    {
                        File.WriteAllText(DatabaseUpdateFilePath, "OK");
                    }
                }
            });

            // RunApplication ends this process, so the three-second delay that follows only
            // matters if the exit does not happen.
            await Task.Run(() =>
            {
                RunApplication();
            });
            await Task.Delay(3000);
        }

        /// <summary>
        /// Failures are logged and swallowed, so a file that cannot be deleted does not stop the
        /// restart.
        /// </summary>
        private async Task DeleteUpdate()
        {
            await Task.Run(() =>
            {
                try
                {
                    if (File.Exists(UpdateZipFilePath)) File.Delete(UpdateZipFilePath);
                    if (File.Exists(DownloadLinkFilePath)) File.Delete(DownloadLinkFilePath);
                }
                catch (Exception ex)
                {
                    File.WriteAllText(UpdateLogPath, DateTime.Now.ToString() + ": " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Checks the archive first, so the install folder is not emptied when the zip cannot be
        /// read. It then deletes everything in the base directory except files whose names contain
        /// "WAV Installer" or "unins" and folders whose names contain "Local" or "Banner", and
        /// extracts the archive there. The matching is by substring, so a folder named "LocalData"
        /// is also kept.
        /// </summary>
        private async Task ExtractSoftwareUpdate()
        {
            await Task.Run(() =>
            {
                try
                {
                    CheckUpdateArchive();
                    DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

                    foreach (var file in directoryInfo.EnumerateFiles())
                    {
                        if (file.Name.Contains("WAV Installer") || file.Name.Contains("unins"))
                        {

                        }
                        else
                            file.Delete();
                    }
                    foreach (var directory in directoryInfo.EnumerateDirectories())
                    {
                        if (directory.Name.Contains("Local") || directory.Name.Contains("Banner"))
                        {

                        }
                        else
                            directory.Delete(true);
                    }

                    // ExtractToDirectory throws if a file from the archive already exists, which
                    // is why the directory is emptied just before this call.
                    ZipFile.ExtractToDirectory(UpdateZipFilePath, AppDomain.CurrentDomain.BaseDirectory);
                }
                catch (Exception ex)
                {
                    // On any failure the error is logged, the program is started again and this
                    // process ends, so the steps after extraction are skipped.
                    File.WriteAllText(UpdateLogPath, DateTime.Now.ToString() + ": " + ex.Message);

                    RunApplication();
                    Environment.Exit(0);
                }
            });

            await Task.Delay(3000);
        }

        /// <summary>
        /// The old database.dat is deleted first because ExtractToDirectory will not overwrite a
        /// file; the new copy comes from the archive, which is unpacked at the root of the cache
        /// directory.
        /// </summary>
        private async Task ExtractDatabaseUpdate()
        {
            await Task.Run(() =>
            {
                try
                {
                    CheckUpdateArchive();
                    if (File.Exists(DatabasePath))
                    {
                        File.Delete(DatabasePath);
                    }
                    ZipFile.ExtractToDirectory(UpdateZipFilePath, DatabaseExtractionPath);
                }
                catch (Exception ex)
                {
                    File.WriteAllText(UpdateLogPath, DateTime.Now.ToString() + ": " + ex.Message);

                    RunApplication();
                    Environment.Exit(0);
                }
            });

            await Task.Delay(3000);
        }

        /// <summary>
        /// Test-extracts the whole archive into a randomly named folder under the temp path and
        /// then deletes that folder. A damaged or unreadable archive throws here, before the caller
        /// touches any existing file. This costs one extra full extraction.
        /// </summary>
        private void CheckUpdateArchive()
        {
            string checkPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ZipFile.ExtractToDirectory(UpdateZipFilePath, checkPath);
            Directory.Delete(checkPath, true);
        }

        /* DOWNLOAD PORTION */

        private async Task DownloadStart()
        {
            // Any failure, such as a network error, a bad URL or a disk error, is logged and ends
            // the process before anything is closed or deleted.
            try
            {
                // WebClient raises its events on the synchronization context where the download
                // started, here the UI thread, so the handler can set controls directly.
                wc.DownloadProgressChanged += DownloadProgressChanged;
                await wc.DownloadFileTaskAsync(DownloadUrl, UpdateZipFilePath);
            }
            catch (Exception ex)
            {
                File.WriteAllText(UpdateLogPath, DateTime.Now.ToString() + ": " + ex.Message);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Example: at 50% with 1,048,576 bytes received of 2,097,152, the label reads "Downloading
        /// software: 50% - 2.0 MB / 1.0 MB", with the total before the received count. When the
        /// server sends no length, the total is -1 and shows as "-1.0 Bytes".
        /// </summary>
        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs downloadProgressChangedEventArgs)
        {
            DownloadingProgress = new Tuple<DateTime, long, long>(DateTime.Now, downloadProgressChangedEventArgs.TotalBytesToReceive, downloadProgressChangedEventArgs.BytesReceived);

            lblDownloadStatus.Content = "Downloading " + DownloadType + ": " + (downloadProgressChangedEventArgs.ProgressPercentage.ToString() + "% - " + BytesToString(DownloadingProgress.Item2) + " / " + BytesToString(DownloadingProgress.Item3));
            pbUpdater.Value = downloadProgressChangedEventArgs.ProgressPercentage;
        }

        /// <summary>
        /// Starts the program's executable from the base directory, then ends this process whether
        /// or not the start succeeded, so the method never returns to its caller.
        /// </summary>
        public void RunApplication()
        {
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = "Lanbevik Antivirus.exe";
                processStartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Process.Start(processStartInfo);

                Environment.Exit(0);
            }
            catch
            {
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Divides by 1024 for as long as the rounded quotient is at least 1, so the next unit
        /// takes over at 512. Example: 600 becomes 0.586, which rounds to 1, giving "0.6 KB"; 1536
        /// becomes 1.5 KB and stops, because 1.5/1024 rounds to 0. Values of 512 PB or more run
        /// past the suffix array and return null through the catch.
        /// </summary>
        public string BytesToString(long bytes)
        {
            try
            {
                string[] Suffix = { "Bytes", "KB", "MB", "GB", "TB", "PB" };
                int i = 0;
                decimal dValue = bytes;
                while (Math.Round(dValue / 1024) >= 1)
                {
                    dValue /= 1024;
                    i++;
                }
                return string.Format("{0:n1} {1}", dValue, Suffix[i]);
            }
            catch
            {
                return null;
            }
        }

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void imgMinimize_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        /// <summary>
        /// Runs the text through cmd.exe /c with no window, waits for it to exit, then returns
        /// everything it wrote to standard output. Any exception while starting or reading returns
        /// null.
        /// </summary>
        public static string RunCommand(string command, string workingDirectory = null)
        {
            try
            {
                var process = new Process();
                var startInfo = new ProcessStartInfo("cmd.exe", "/c " + command);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.Verb = "runas";

                if (workingDirectory != null)
                {
                    startInfo.WorkingDirectory = workingDirectory;
                }
                startInfo.CreateNoWindow = true;

                process.StartInfo = startInfo;
                process.Start();
                process.WaitForExit();

                var result = process.StandardOutput.ReadToEnd();
                process.Dispose();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void imgMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the same steps as Window_Loaded. With a link file present it updates from that
        /// file. Otherwise it does a fresh install: it recreates an empty cache directory and
        /// forces a first-run software download.
        /// </summary>
        private async void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            btnInstall.IsEnabled = false;
            chkTCAccept.IsEnabled = false;

            grdInstall.Visibility = Visibility.Collapsed;
            grdUpdate.Visibility = Visibility.Visible;


            if (File.Exists(DownloadLinkFilePath))
            {
                var repData = File.ReadAllText(DownloadLinkFilePath);
                if (!string.IsNullOrEmpty(repData) && repData.Contains(";"))
                {
                    DownloadUrl = repData.Split(';')[0];
                    DownloadType = repData.Split(';')[1];
                }
            }
            else
            {
                if (Directory.Exists(CacheDirectory))
                {
                    // sc reports "does not exist" for a service that is not installed. Any other
                    // output is taken to mean the service is installed, so it is stopped and
                    // deleted, with a one-second pause after each command, before the folder is
                    // deleted.
                    var rData = RunCommand("sc query clamd");
                    if (rData.Contains("does not exist"))
                    {
                        Directory.Delete(CacheDirectory, true);
                        Directory.CreateDirectory(CacheDirectory);
                    }
                    else
                    {
                        RunCommand("sc stop clamd");
                        System.Threading.Thread.Sleep(1000);

                        RunCommand("sc delete clamd");
                        System.Threading.Thread.Sleep(1000);

                        Directory.Delete(CacheDirectory, true);
                        Directory.CreateDirectory(CacheDirectory);
                    }
                }
                else
                {
                    Directory.CreateDirectory(CacheDirectory);
                }

                DownloadUrl = "https://cloudapi.example/upload/updates/WAVF.zip";
                DownloadType = "software";
                FirstTime = true;
            }

            // Written on every install, after the cache directory is sure to exist, with the
            // language last chosen in the combo box.
            File.WriteAllText(CacheDirectory + "\\DefaultLanguage", ActiveLanguage);
            // The sleep blocks the UI thread for one second before the download starts.
            System.Threading.Thread.Sleep(1000);
            if (!string.IsNullOrEmpty(DownloadUrl))
            {
                pbUpdater.IsIndeterminate = false;
                pbUpdater.Maximum = 100;

                #region Download 
                await DownloadStart();
                #endregion
                #region Close Main App

                lblDownloadStatus.Content = "Closing Main Application...";
                await CloseApplication();

                #endregion
                #region Extract Files
                lblDownloadStatus.Content = "Updating...";

                if (DownloadType == "database")
                {
                    await ExtractDatabaseUpdate();
                }
                else
                {
                    await ExtractSoftwareUpdate();
                }


                #endregion
                #region Delete Update
                await DeleteUpdate();
                #endregion
                #region Start App

                lblDownloadStatus.Content = "Starting Main Application...";

                if (FirstTime)
                {
                    await MoveDatabase();
                    await MoveAndExtractClamAV();
                }

                await StartApplication();
                #endregion

                lblDownloadStatus.Content = "All Done";
            }
            else
            {
                MessageBox.Show("No Update Found!");
                Environment.Exit(0);
            }

        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch { }
        }

        /// <summary>
        /// Only a top-level FlowDocument replaces the terms text; other parsed XAML is ignored, and
        /// parse errors are shown in a message box.
        /// </summary>
        private void LoadXaml(string xamlString)
        {
            if (!string.IsNullOrEmpty(xamlString))
            {
                try
                {
                    if (System.Windows.Markup.XamlReader.Parse(xamlString) is FlowDocument flowDocument)
                    {
                        txtTerms.Document = flowDocument;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error loading XAML: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// For a ComboBoxItem, ToString returns the type name, a colon and the content, so
        /// values[1], trimmed, is the item's content. That content is used as a file name in both
        /// the Local and Local\Banner folders; content that contains a colon is cut off at the
        /// colon.
        /// </summary>
        private void cbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string selectedValue = cbLanguage.SelectedItem?.ToString();
                string[] values = selectedValue.Split(':');
                xamlString = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "\\Local\\" + values[1].Trim());
                LoadXaml(xamlString);

                // Banner file format is "heading1:about1|heading2:about2"; a colon inside the
                // heading or text splits it in the wrong place, and a missing part throws.
                string[] slides = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "\\Local\\Banner\\" + values[1].Trim()).Split('|');
                string[] slide1 = slides[0].Split(':');
                string[] slide2 = slides[1].Split(':');

                lblHeading1.Text = slide1[0];
                lblAbout1.Text = slide1[1];
                lblHeading2.Text = slide2[0];
                lblAbout2.Text = slide2[1];


                // ActiveLanguage changes only after both files have loaded, so any failure keeps
                // the previous value.
                if (values[1] != null)
                {
                    ActiveLanguage = values[1].Trim();
                }
            }
            catch
            {
                // Any failure, such as a missing file or a malformed banner, falls back to the
                // embedded English terms, and the banner labels keep their earlier text.
                xamlString = WAV_Installer.Properties.Resources.Terms_English;
                LoadXaml(xamlString);
            }
        }

        /// <summary>
        /// The install button is enabled only while the terms are accepted, and its style switches
        /// between the "blue1" and "blue" resources.
        /// </summary>
        private void chkTCAccept_Checked(object sender, RoutedEventArgs e)
        {
            btnInstall.IsEnabled = true;
            btnInstall.Style = (Style)FindResource("blue1");
        }

        private void chkTCAccept_Unchecked(object sender, RoutedEventArgs e)
        {
            btnInstall.IsEnabled = false;
            btnInstall.Style = (Style)FindResource("blue");
        }
    }
}
