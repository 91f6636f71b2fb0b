/*
 * Shows the current and latest software versions and whether an update can be downloaded, and
 * starts the download on request. The constructor runs a check at once. The check runs on a
 * background task that fills the bound status, latest-version and download-enabled properties. A
 * continuation resets those properties when the check does not finish normally. The _isrequesting
 * flag keeps a second check from starting while one is running.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Unity;
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Thorlabs.WPF.S5FC.View;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.Logger;
using Thorlabs.WPF.SharedLibrary.SoftwareUpdate;

namespace Thorlabs.WPF.S5FC.ViewModel
{
    public class UpdateViewModel : ViewModelBase
    {
        #region field
        private ILocalizationService localizationService;
        private SoftwareUpdateService softwareUpdateService;
        #endregion

        #region properties
        /// <summary>
        /// True while an update check is in progress; both the success path and the continuation
        /// reset it.
        /// </summary>
        private bool _isrequesting = false;
        private bool _isDownloadSoftwareEnable;
        public bool IsDownloadSoftwareEnable
        {
            get { return _isDownloadSoftwareEnable; }
            set
            {
                if (_isDownloadSoftwareEnable == value)
                    return;
                _isDownloadSoftwareEnable = value;
                RaisePropertyChanged("IsDownloadSoftwareEnable");
            }
        }

        private string _softwareStatus;
        public string SoftwareStatus//updated or not
        {
            get { return _softwareStatus; }
            set
            {
                if (_softwareStatus == value)
                    return;
                _softwareStatus = value;
                RaisePropertyChanged("SoftwareStatus");
            }
        }
        private string _currentSoftwareVersion;
        public string CurrentSoftwareVersion
        {
            get { return _currentSoftwareVersion; }
            set
            {
                if (_currentSoftwareVersion == value)
                    return;
                _currentSoftwareVersion = value;
                RaisePropertyChanged("CurrentSoftwareVersion");
            }
        }

        private string _latestSoftwareVersion;
        public string LatestSoftwareVersion
        {
            get { return _latestSoftwareVersion; }
            set
            {
                if (_latestSoftwareVersion == value)
                    return;
                _latestSoftwareVersion = value;
                RaisePropertyChanged("LatestSoftwareVersion");
            }
        }
        #endregion

        #region commands

        public ICommand CheckSoftwareUpdateCommand { get; private set; }
        public ICommand DownloadSoftwareUpdateCommand { get; private set; }
        #endregion

        #region constructor
        public UpdateViewModel(UnityServiceLocator localServiceLocator, UpdateWindow updateWindow)
        {
            CheckSoftwareUpdateCommand = new RelayCommand(OnCheckSoftwareUpdate);
            DownloadSoftwareUpdateCommand = new RelayCommand(OnDownloadSoftwareUpdate);
            softwareUpdateService = new SoftwareUpdateService();
            localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            // Runs the check right away, so the window opens with a status already being fetched.
            OnCheckSoftwareUpdate();
        }

        #endregion
        #region method

        private void OnCheckSoftwareUpdate()
        {
            if(_isrequesting)
                return;
            _isrequesting = true;
            // The current version is set on the calling thread before the background query starts.
            CurrentSoftwareVersion = softwareUpdateService.CurVersion;
            var task = Task.Factory.StartNew(() =>
            {
                // A thrown exception here skips the assignments below and sends control to the
                // continuation.
                if (softwareUpdateService.IsUpdateAvailable())
                {
                    SoftwareStatus = localizationService.GetString("CanUpdate");
                    IsDownloadSoftwareEnable = true;
                }
                else
                {
                    SoftwareStatus = localizationService.GetString("LatestVersionMsg");
                    IsDownloadSoftwareEnable = false;
                }
                LatestSoftwareVersion = softwareUpdateService.LatestVersion;
                _isrequesting = false;
            });
            // NotOnRanToCompletion makes this run when the check task faults or is canceled. It
            // shows "VersionNotFound", disables the download and clears the latest version to "".
            task.ContinueWith(t =>
            {
                SoftwareStatus = localizationService.GetString("VersionNotFound");
                IsDownloadSoftwareEnable = false;
                LatestSoftwareVersion = "";
                 _isrequesting = false;
                // Marks every inner exception as handled so the faulted task's exception counts as
                // observed.
                t.Exception.Handle(ex =>
                {
                    //do nothing
                    return true;
                });
            }, TaskContinuationOptions.NotOnRanToCompletion);
        }   

        /// <summary>
        /// Each call queues a separate download on the thread pool, and nothing here blocks
        /// repeated clicks. Exceptions are written to the log and not shown to the user.
        /// </summary>
        private void OnDownloadSoftwareUpdate()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    softwareUpdateService.DownloadUpdate();
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            });
            
        }

        #endregion
    }
}
