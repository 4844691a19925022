/*
 * Holds an observable list of available devices, refreshed through the IDeviceFinder registered in
 * SimpleIoc; the constructor starts the first search. IsRefreshing blocks overlapping searches
 * until the success or error callback clears it, and a success replaces AvailableDevices. Dispose
 * and the finalizer both go through Dispose(bool), where disposedValue turns repeat calls into
 * no-ops.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Hid.Core.Interfaces;
using LorveLia.Core.Interface;

namespace LorveLia.Core.Service
{
    public class ListService : ObservableObject, IListService, IDisposable
    {
        public ListService()
        {
            RefreshList();
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization; CleanUp
        /// is called here directly since Dispose(false) skips it.
        /// </summary>
        ~ListService()
        {
            Dispose(false);
            CleanUp();
        }

        public void RefreshList()
        {
            if (IsRefreshing)
                return;
            lock (this)
            {
                // The second check under the lock stops two threads that both passed the first
                // check from each starting a search.
                if (IsRefreshing)
                    return;

                IsRefreshing = true;
            }
            var deviceFinder = SimpleIoc.Default.GetInstance<IDeviceFinder>();
            deviceFinder.Find(OnFindSuccess, OnFindError);
        }

        private void OnFindError(Exception error)
        {
            IsRefreshing = false;
        }

        /// <summary>
        /// The new list replaces the old one before the busy flag clears, so a caller that sees
        /// IsRefreshing false already has the new list.
        /// </summary>
        private void OnFindSuccess(IList<IAvailableDevice> devices)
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
            private set => Set(ref _availableDevices, value);
        }

        public void CleanUp()
        {
        }

        // Dieser Code wird hinzugefügt, um das Muster "Verwerfbar" korrekt zu implementieren.
        #region IDisposable Support
        private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe.

        private bool _isRefreshing;
        private IList<IAvailableDevice> _availableDevices;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    CleanUp();
                }

                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Muster "Verwerfbar" korrekt zu implementieren.
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after a full dispose keeps the finalizer from running
            // CleanUp a second time.
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable Support
    }
}
