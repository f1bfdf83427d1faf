/*
 * Wraps the desktop connector service so that callers get a BIMStatus code instead of exceptions.
 * It offers three lookups: a local path to a permanent id and drive-prefixed url, a sync by
 * permanent id that returns the workspace path, and a check by permanent id that returns
 * modification times and lock state. Each public method returns NotInstalled when the service was
 * never created, and calls Discover before querying. Each one turns connector exceptions into
 * status codes and logs their HResult through the native LogPrintf1. GetDrive is the shared helper
 * that finds the drive behind a path or a drive id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Autodesk.DesktopConnector.API;

namespace BIM360
{
    /// <summary>
    /// Statuses returned by every public method of BIMConnector: Success is 0 and every failure is
    /// negative.
    /// </summary>
    public enum BIMStatus
    {
        Success = 0,

        DriveOffline = -301,
        DriveUnmounted = -302,

        DriveNotFound = -303,
        
        ItemNotFound = -304,

        NotLoggedIn = -305,
        NotSupported = -306,

        NotInstalled = -307,
        NotRunning = -308,
        NeedsUpdate = -309,

        CannotSynch = -310,

        Unknown = -350
    }

    public class BIMConnector
    {
        /// <summary>
        /// Stays null when the constructor's service creation threw, and each public method tests
        /// it first to return NotInstalled.
        /// </summary>
        private readonly DesktopConnectorService _srv;

        /// <summary>
        /// Native logger taking one ANSI string with the Cdecl convention; every exception handler
        /// below sends the exception's HResult through it.
        /// </summary>
        [DllImport("office64.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "LogPrintf1")]
        private static extern void LogPrintf1(string str);

        public BIMConnector()
        {
            // Any failure here is swallowed on purpose so the object still builds; the null _srv
            // is what reports the problem later.
            try
            {
                _srv = new Autodesk.DesktopConnector.API.DesktopConnectorService();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Callers pass only non-success results; any Result not listed here becomes Unknown.
        /// </summary>
        private BIMStatus GetBIMStatus(Result r)
        {
            switch (r)
            {
                case Result.NotLoggedIn:
                    return BIMStatus.NotLoggedIn;
                case Result.DriveUnmounted:
                    return BIMStatus.DriveUnmounted;
                case Result.DriveOffline:
                    return BIMStatus.DriveOffline;
                case Result.DriveNotFound:
                    return BIMStatus.DriveNotFound;
                case Result.ItemNotFound:
                    return BIMStatus.ItemNotFound;
                case Result.NotSupported:
                    return BIMStatus.NotSupported;
                default:
                    return BIMStatus.Unknown;
            }
        }

        /// <summary>
        /// id is cleared on entry, but url is written only on success, so it keeps the caller's
        /// value otherwise. Example: a drive with WorkspaceLocation "C:\Ws" and path
        /// "C:\Ws\Proj\a.rvt" give relative path "Proj\a.rvt", and url becomes the drive name, a
        /// colon, two backslashes, then "Proj\a.rvt".
        /// </summary>
        public BIMStatus GetPermanentIdByPath(string path, ref string id, ref string url)
        {
            id = null;
            Drive drive = null;
            if (_srv == null)
            {
                return BIMStatus.NotInstalled;
            }

            try
            {
                _srv.Discover();
                // Guid.Empty disables the id test in GetDrive, so the drive is chosen by path
                // prefix alone.
                drive = GetDrive(path, Guid.Empty);

                if (drive != null)
                {
                    // The +1 skips the separator after the workspace location; GetDrive matches
                    // only paths that contain that separator, so the substring stays in range.
                    string relative_path = path.Substring(drive.WorkspaceLocation.Length + 1);
                    var relative_paths = new List<string> { relative_path };

                    var items = _srv.GetItemsByRelativePaths(drive.Id, relative_paths);

                    if (items.Any())
                    {
                        IEnumerable<ItemIdToPermanentIdResult> perm_ids = _srv.GetPermanentIds(items.Select(i => i.Id));
                        // Only the first permanent id is used, since a single relative path was
                        // requested.
                        id = perm_ids.FirstOrDefault().PermanentId;
                        url = drive.Name + ":\\\\" + relative_path;

                        return BIMStatus.Success;
                    }
                }
            }
            catch (DesktopConnectorNotInstalledException e)
            {
                LogPrintf1("BIM360 NotInstalled Exception = " + e.HResult);
                return BIMStatus.NotInstalled;
            }
            catch (DesktopConnectorNotRunningException e)
            {
                LogPrintf1("BIM360 NotRunning Exception = " + e.HResult);
                return BIMStatus.NotRunning;
            }
            catch (DesktopConnectorRequiresUpdateException e)
            {
                LogPrintf1("BIM360 RequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (DesktopConnectorApiRequiresUpdateException e)
            {
                LogPrintf1("BIM360 ApiRequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (HttpException e) 
            {
                // Unlike the other handlers, this one does not return, so an HTTP failure falls
                // through to the final Unknown.
                LogPrintf1("BIM360 Http Exception = " + e.HResult);
            }
            catch (Exception e) 
            {
                LogPrintf1("BIM360 Unknown Exception = " + e.HResult);
                return BIMStatus.Unknown;
            }

            // Reached when no drive owns the path, when no item matches the relative path, or
            // after an HttpException.
            return BIMStatus.Unknown;
        }

        /// <summary>
        /// path is written only when the sync succeeds; an unknown id gives the mapped lookup
        /// status and a failed sync command gives Unknown.
        /// </summary>
        public BIMStatus SyncFile(string id, ref string path)
        {
            if (_srv == null)
            {
                return BIMStatus.NotInstalled;
            }

            var perm_ids = new List<string> { id };

            try
            {
                _srv.Discover();
                IEnumerable<PermanentIdToItemResult> item = _srv.GetItemsByPermanentIds(perm_ids);

                if (item.Any())
                {
                    // Only the first lookup result decides the outcome, which fits the single id
                    // sent.
                    if (item.First().Result != Result.Success)
                    {
                        return GetBIMStatus(item.First().Result);
                    }

                    CommandResult res = _srv.SyncFiles(item.Select(i => i.Item.Id));

                    if (res.IsSuccess)
                    {
                        path = item.First().Item.WorkspacePath;
                        return BIMStatus.Success;
                    }

                    // A failed sync command is not broken down further and is reported as Unknown.
                    return BIMStatus.Unknown;
                }
            }
            catch (DesktopConnectorNotInstalledException e)
            {
                LogPrintf1("BIM360 NotInstalled Exception = " + e.HResult);
                return BIMStatus.NotInstalled;
            }
            catch (DesktopConnectorNotRunningException e)
            {
                LogPrintf1("BIM360 NotRunning Exception = " + e.HResult);
                return BIMStatus.NotRunning;
            }
            catch (DesktopConnectorRequiresUpdateException e)
            {
                LogPrintf1("BIM360 RequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (DesktopConnectorApiRequiresUpdateException e)
            {
                LogPrintf1("BIM360 ApiRequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (HttpException e)
            {
                LogPrintf1("BIM360 Http Exception = " + e.HResult);
            }
            catch (Exception e)
            {
                LogPrintf1("BIM360 Unknown Exception = " + e.HResult);
                return BIMStatus.Unknown;
            }

            // Reached when the lookup returns no items or after an HttpException.
            return BIMStatus.Unknown;
        }

        /// <summary>
        /// On success, time is the item's last-modified moment in whole seconds since the Unix
        /// epoch (UTC). time_diff is the seconds elapsed from then to now. Example: modified 100 s
        /// after the epoch and checked at 160 s gives time 100 and time_diff 60.
        /// </summary>
        public BIMStatus CheckFile(string id, ref Int64 time, ref Int64 time_diff, ref string url, ref string path)
        {
            if (_srv == null)
            {
                return BIMStatus.NotInstalled;
            }

            var perm_ids = new List<string> { id };

            // Subtracting DateTimes compares ticks and ignores Kind, so this unspecified value
            // acts as UTC midnight of the epoch.
            DateTime epochDate = new DateTime(1970, 1, 1);
            DateTime updateTime = epochDate;

            try
            {
                _srv.Discover();
                IEnumerable<PermanentIdToItemResult> item = _srv.GetItemsByPermanentIds(perm_ids);

                // An empty lookup gives ItemNotFound here, whereas SyncFile reports the same case
                // as Unknown.
                if (!item.Any())
                {
                    LogPrintf1("BIM360 GetItemsByPermanentIds returned no items.");
                    return BIMStatus.ItemNotFound;
                }

                if (item.First().Result != Result.Success)
                {
                    LogPrintf1("BIM360 GetItemsByPermanentIds result = " + item.First().Result);
                    return GetBIMStatus(item.First().Result);
                }

                Item workspace_item = item.First().Item;
                if (workspace_item == null)
                {
                    LogPrintf1("BIM360 null item.");
                    return BIMStatus.Unknown;
                }

                LockStatusResponse res = _srv.GetLockStatus(item.Select(i => i.Item.Id));

                if (!res.Status.Any())
                {
                    LogPrintf1("BIM360 GetLockStatus returned no statuses.");
                    return BIMStatus.ItemNotFound;
                }

                LockStatus lock_status = res.Status.First();
                // A lock-status exception fails the call only when the state is Error; otherwise
                // it is logged and the check goes on.
                if (lock_status.Exception != null)
                {
                    LogPrintf1("BIM360 GetLockStatus Exception = " + lock_status.Exception.HResult);

                    if (lock_status.State == LockState.Error)
                    {
                        return BIMStatus.CannotSynch;
                    }
                }

                updateTime = new DateTime(1970, 1, 1);
                // ToUniversalTime leaves a UTC value unchanged and treats Local or Unspecified
                // values as local time, so time is always measured in UTC.
                updateTime = workspace_item.LastModifiedDate.ToUniversalTime();

                time = (Int64)(updateTime - epochDate).TotalSeconds;

                // The cast truncates toward zero, and the value is negative if the modified time
                // is ahead of the local clock.
                time_diff = (Int64)((DateTime.Now.ToUniversalTime()) - updateTime).TotalSeconds;

                path = workspace_item.WorkspacePath;
                // The drive is looked up by id alone; if none matches, url keeps the caller's
                // value and the method still returns Success.
                Drive drive = GetDrive(null, workspace_item.DriveId);

                if (drive != null)
                {
                    url = drive.Name + ":\\\\" + workspace_item.RelativePath;
                }
                return BIMStatus.Success;
            }
            catch (DesktopConnectorNotInstalledException e)
            {
                LogPrintf1("BIM360 NotInstalled Exception = " + e.HResult);
                return BIMStatus.NotInstalled;
            }
            catch (DesktopConnectorNotRunningException e)
            {
                LogPrintf1("BIM360 NotRunning Exception = " + e.HResult);
                return BIMStatus.NotRunning;
            }
            catch (DesktopConnectorRequiresUpdateException e)
            {
                LogPrintf1("BIM360 RequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (DesktopConnectorApiRequiresUpdateException e)
            {
                LogPrintf1("BIM360 ApiRequiresUpdate Exception = " + e.HResult);
                return BIMStatus.NeedsUpdate;
            }
            catch (HttpException e)
            {
                LogPrintf1("BIM360 Http Exception = " + e.HResult);
            }
            catch (Exception e)
            {
                LogPrintf1("BIM360 Unknown Exception = " + e.HResult);
                return BIMStatus.Unknown;
            }

            return BIMStatus.Unknown;
        }

        /// <summary>
        /// Scans every drive and keeps the last one that matches either the path prefix or the id,
        /// so with both criteria given, a later id match can override an earlier path match. The
        /// prefix test is case-insensitive and includes a trailing separator, so "C:\Ws2\x" does
        /// not match a drive at "C:\Ws".
        /// </summary>
        private Drive GetDrive(string path, Guid id)
        {
            Drive d = null;
            foreach (Drive dr in _srv.GetDrives())
            {
                if (path != null && path.StartsWith(dr.WorkspaceLocation + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    d = dr;
                }

                if (id != Guid.Empty && dr.Id == id)
                {
                    d = dr;
                }
            }

            return d;
        }
    }
}
