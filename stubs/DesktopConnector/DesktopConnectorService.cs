// Stand-in for the Autodesk Desktop Connector API. The Desktop Connector is a host that this
// machine lacks; here its drives are folders named in a configuration file, one "Name=folder" a
// line, that the environment variable DESKTOP_CONNECTOR_CONFIG points at. An item is a file under
// a drive's folder, and its permanent id is kept, for as long as the file is there, in the drive's
// own index file (.dcindex in the drive's folder, one "id<TAB>relative path" a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Autodesk.DesktopConnector.API
{
    public enum Result { Success, NotLoggedIn, DriveUnmounted, DriveOffline, DriveNotFound, ItemNotFound, NotSupported }
    public enum LockState { Unlocked, Locked, Error }

    public class Drive
    {
        public Guid Id { get; internal set; }
        public string Name { get; internal set; }
        public string WorkspaceLocation { get; internal set; }
    }

    public class Item
    {
        public string Id { get; internal set; }
        public Guid DriveId { get; internal set; }
        public string RelativePath { get; internal set; }
        public string WorkspacePath { get; internal set; }
        public DateTime LastModifiedDate => File.GetLastWriteTime(WorkspacePath);
    }

    public class ItemIdToPermanentIdResult
    {
        public string PermanentId { get; internal set; }
    }

    public class PermanentIdToItemResult
    {
        public Result Result { get; internal set; }
        public Item Item { get; internal set; }
    }

    public class CommandResult
    {
        public bool IsSuccess { get; internal set; }
    }

    public class LockStatus
    {
        public LockState State { get; internal set; }
        public Exception Exception { get; internal set; }
    }

    public class LockStatusResponse
    {
        public IEnumerable<LockStatus> Status { get; internal set; }
    }

    public class DesktopConnectorService
    {
        public const string ConfigVariable = "DESKTOP_CONNECTOR_CONFIG";
        private readonly string m_config;
        private List<Drive> m_drives = new List<Drive>();

        public DesktopConnectorService()
        {
            m_config = Environment.GetEnvironmentVariable(ConfigVariable);
            if (string.IsNullOrEmpty(m_config))
                throw new DesktopConnectorNotInstalledException("The Desktop Connector is not installed.");
        }

        public void Discover()
        {
            if (!File.Exists(m_config))
                throw new DesktopConnectorNotRunningException("The Desktop Connector is not running.");
            m_drives = File.ReadAllLines(m_config).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).Select(p => new Drive
            {
                Name = p[0].Trim(),
                WorkspaceLocation = Path.GetFullPath(p[1].Trim()).TrimEnd(Path.DirectorySeparatorChar),
                Id = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(p[0].Trim())))
            }).ToList();
        }

        public IEnumerable<Drive> GetDrives() => m_drives;

        public IEnumerable<Item> GetItemsByRelativePaths(Guid driveId, IEnumerable<string> relativePaths)
        {
            Drive d = m_drives.FirstOrDefault(x => x.Id == driveId);
            return d == null ? Enumerable.Empty<Item>() : relativePaths.Select(r => MakeItem(d, r)).Where(i => File.Exists(i.WorkspacePath)).ToList();
        }

        public IEnumerable<ItemIdToPermanentIdResult> GetPermanentIds(IEnumerable<string> itemIds)
        {
            var results = new List<ItemIdToPermanentIdResult>();
            foreach (string itemId in itemIds)
            {
                Item item = FindItem(itemId);
                Dictionary<string, string> index = ReadIndex(item);
                string id = index.FirstOrDefault(kv => kv.Value == item.RelativePath).Key;
                if (id == null)
                {
                    id = Guid.NewGuid().ToString("N");
                    File.AppendAllText(IndexPath(item.DriveId), id + "\t" + item.RelativePath + Environment.NewLine);
                }
                results.Add(new ItemIdToPermanentIdResult { PermanentId = id });
            }
            return results;
        }

        public IEnumerable<PermanentIdToItemResult> GetItemsByPermanentIds(IEnumerable<string> permanentIds)
        {
            var results = new List<PermanentIdToItemResult>();
            foreach (string id in permanentIds)
            {
                PermanentIdToItemResult res = new PermanentIdToItemResult { Result = Result.ItemNotFound };
                foreach (Drive d in m_drives)
                {
                    string rel;
                    if (ReadIndex(MakeItem(d, "")).TryGetValue(id, out rel) && File.Exists(Path.Combine(d.WorkspaceLocation, rel)))
                        res = new PermanentIdToItemResult { Result = Result.Success, Item = MakeItem(d, rel) };
                }
                results.Add(res);
            }
            return results;
        }

        public CommandResult SyncFiles(IEnumerable<string> itemIds)
        {
            return new CommandResult { IsSuccess = itemIds.All(i => File.Exists(FindItem(i).WorkspacePath)) };
        }

        public LockStatusResponse GetLockStatus(IEnumerable<string> itemIds)
        {
            return new LockStatusResponse { Status = itemIds.Select(i => new LockStatus { State = IsWritable(FindItem(i).WorkspacePath) ? LockState.Unlocked : LockState.Locked }).ToList() };
        }

        private static bool IsWritable(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private Item MakeItem(Drive d, string relativePath)
        {
            return new Item { Id = d.Id + "|" + relativePath, DriveId = d.Id, RelativePath = relativePath, WorkspacePath = Path.Combine(d.WorkspaceLocation, relativePath) };
        }

        private Item FindItem(string itemId)
        {
            string[] parts = itemId.Split(new[] { '|' }, 2);
            return MakeItem(m_drives.First(d => d.Id.ToString() == parts[0]), parts[1]);
        }

        private string IndexPath(Guid driveId) => Path.Combine(m_drives.First(d => d.Id == driveId).WorkspaceLocation, ".dcindex");

        private Dictionary<string, string> ReadIndex(Item item)
        {
            string path = IndexPath(item.DriveId);
            var index = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                    index[p[0]] = p[1];
            return index;
        }
    }

    public class DesktopConnectorNotInstalledException : Exception
    {
        public DesktopConnectorNotInstalledException(string message) : base(message) { }
    }

    public class DesktopConnectorNotRunningException : Exception
    {
        public DesktopConnectorNotRunningException(string message) : base(message) { }
    }

    public class DesktopConnectorRequiresUpdateException : Exception
    {
        public DesktopConnectorRequiresUpdateException(string message) : base(message) { }
    }

    public class DesktopConnectorApiRequiresUpdateException : Exception
    {
        public DesktopConnectorApiRequiresUpdateException(string message) : base(message) { }
    }

    public class HttpException : Exception
    {
        public HttpException(string message) : base(message) { }
    }
}
