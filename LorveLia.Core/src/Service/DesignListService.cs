/*
 * Keeps an observable list of available devices, filled by the IDeviceFinder registered in
 * SimpleIoc; the constructor starts the first search. IsRefreshing stops searches from
 * overlapping, and either callback clears it. A successful search replaces AvailableDevices,
 * raising PropertyChanged when the list differs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Hid.Core.Interfaces;
using LorveLia.Core.Interface;
using System.ComponentModel;

namespace LorveLia.Core.Service
{
    public class DesignListService : ObservableObject, IListService, INotifyPropertyChanged
    {
        bool _isRefreshing = false;
        IList<IAvailableDevice> _availableDevices = null;

        public DesignListService()
        {
            RefreshList();
        }

        public void RefreshList()
        {
            if (IsRefreshing)
                return;
            lock (this)
            {
                // Checking again inside the lock stops two threads that both passed the unlocked
                // check from each starting a search.
                if (IsRefreshing)
                    return;

                IsRefreshing = true;
            }
            var deviceFinder = SimpleIoc.Default.GetInstance<IDeviceFinder>();
            deviceFinder.Find(OnFindSuccess, OnFindError);
        }

        /// <summary>
        /// The previous device list stays in place; only the busy flag is cleared so a later
        /// RefreshList can run.
        /// </summary>
        void OnFindError(Exception error)
        {
            IsRefreshing = false;
        }

        void OnFindSuccess(IList<IAvailableDevice> devices)
        {
            AvailableDevices = devices;
            IsRefreshing = false;
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            private set => Set(ref _isRefreshing, value);
        }

        public IList<IAvailableDevice> AvailableDevices
        {
            get => _availableDevices;
            private set => Set(nameof(AvailableDevices), ref _availableDevices, value);
        }

        public void CleanUp()
        {
        }
    }
}
