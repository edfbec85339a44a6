// Stand-in for the Profit server's database: the data folder given on the command line holds the
// environment, its users and one-time passwords, the tokens handed out, stored files, chunked
// uploads, subjects, edit locks and update info. Every change is written back to the folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrator.ProfitServer
{
    public class DataStore
    {
        private readonly object _lock = new object();

        public DataStore(string folder, string baseUrl)
        {
            Folder = Path.GetFullPath(folder);
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            if (!File.Exists(Path.Combine(Folder, "environment.json")))
            {
                throw new ArgumentException("No environment.json in data folder " + Folder);
            }
        }

        public string Folder { get; }

        /// <summary>The SOAP services live directly under this address.</summary>
        public string BaseUrl { get; }

        public string InsiteUrl => BaseUrl + "insite/";

        public string RestUrl => BaseUrl + "ProfitRestServices/";

        public HubTickets HubTickets { get; } = new HubTickets();

        /// <summary>Set by the notification hub when it starts; handed out in hub tickets.</summary>
        public string HubEndpointUrl { get; set; }

        public JObject Environment => ReadJson("environment.json");

        public string EnvironmentId => (string)Environment["EnvironmentId"];

        #region users and tokens

        /// <summary>
        /// Turns a one-time password of the user into a new user token; the password is used up.
        /// Returns null when user, environment key or password do not match.
        /// </summary>
        public string ExchangeOtp(string userName, string environmentKey, string otp)
        {
            lock (_lock)
            {
                var environment = Environment;
                if (!string.Equals((string)environment["EnvironmentKey"], environmentKey, StringComparison.Ordinal))
                {
                    return null;
                }

                var users = ReadJson("users.json");
                var user = users.Properties().FirstOrDefault(p => string.Equals(p.Name, userName, StringComparison.OrdinalIgnoreCase));
                var otps = user?.Value["OneTimePasswords"] as JArray;
                var match = otps?.FirstOrDefault(o => (string)o == otp);
                if (match == null)
                {
                    return null;
                }

                match.Remove();
                WriteJson("users.json", users);

                var token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=') + Guid.NewGuid().ToString("N");
                var tokens = ReadJson("tokens.json");
                tokens[token] = user.Name;
                WriteJson("tokens.json", tokens);
                return token;
            }
        }

        /// <summary>The user a token belongs to, or null for an unknown token.</summary>
        public string UserOfToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            lock (_lock)
            {
                return (string)ReadJson("tokens.json")[token];
            }
        }

        /// <summary>Adds a new one-time password to the user's list and returns it.</summary>
        public string CreateOtp(string user)
        {
            lock (_lock)
            {
                var users = ReadJson("users.json");
                var otp = "OTP-" + NewId().Substring(0, 8);
                ((JArray)users[user]["OneTimePasswords"]).Add(otp);
                WriteJson("users.json", users);
                return otp;
            }
        }

        public bool DeleteToken(string token)
        {
            lock (_lock)
            {
                var tokens = ReadJson("tokens.json");
                var removed = tokens.Remove(token);
                WriteJson("tokens.json", tokens);
                return removed;
            }
        }

        #endregion

        #region stored files

        /// <summary>Stores a file under files/upload/{fileId}/ and returns the new file id.</summary>
        public string StoreUpload(byte[] data, string fileName)
        {
            var fileId = NewId();
            var folder = Directory.CreateDirectory(Path.Combine(Folder, "files", "upload", fileId)).FullName;
            File.WriteAllBytes(Path.Combine(folder, SafeName(fileName)), data);
            return fileId;
        }

        /// <summary>Stores (replaces) the file of files/{appConnectorId}/{itemId}/.</summary>
        public void StoreFile(string appConnectorId, string itemId, string fileName, byte[] data)
        {
            var folder = Path.Combine(Folder, "files", SafeId(appConnectorId), SafeId(itemId));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(folder).FullName, SafeName(fileName)), data);
        }

        /// <summary>The single file in files/{appConnectorId}/{itemId}/, or null.</summary>
        public string GetFile(string appConnectorId, string itemId)
        {
            if (!IsSafeId(appConnectorId) || !IsSafeId(itemId))
            {
                return null;
            }

            var folder = Path.Combine(Folder, "files", appConnectorId, itemId);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault() : null;
        }

        public string GetUpload(string fileId) => GetFile("upload", fileId);

        #endregion

        #region chunked uploads

        public string CreateChunkedFile(string fileName, int chunkCount, string user)
        {
            var id = NewId();
            var folder = Directory.CreateDirectory(ChunkFolder(id)).FullName;
            File.WriteAllText(Path.Combine(folder, "info.json"), new JObject { ["FileName"] = fileName, ["ChunkCount"] = chunkCount, ["User"] = user }.ToString());
            return id;
        }

        /// <summary>Stores chunk <paramref name="seqNo"/> (1-based) of a registered chunked file.</summary>
        public void WriteChunk(string id, int seqNo, byte[] data)
        {
            var info = ChunkInfo(id);
            if (seqNo < 1 || seqNo > (int)info["ChunkCount"])
            {
                throw new ProfitException($"Chunk {seqNo} is outside 1..{info["ChunkCount"]}.");
            }

            File.WriteAllBytes(Path.Combine(ChunkFolder(id), seqNo + ".chunk"), data ?? new byte[0]);
        }

        /// <summary>Joins all chunks into the chunked file's content; a missing chunk is an error.</summary>
        public string AssembleChunkedFile(string id)
        {
            var info = ChunkInfo(id);
            var folder = ChunkFolder(id);
            var target = Path.Combine(folder, "content");
            using (var output = File.Create(target))
            {
                for (var i = 1; i <= (int)info["ChunkCount"]; i++)
                {
                    var chunk = Path.Combine(folder, i + ".chunk");
                    if (!File.Exists(chunk))
                    {
                        throw new ProfitException($"Chunk {i} of {info["ChunkCount"]} has not been uploaded.");
                    }

                    var bytes = File.ReadAllBytes(chunk);
                    output.Write(bytes, 0, bytes.Length);
                }
            }

            return target;
        }

        /// <summary>Stores the assembled content as an upload and removes the chunked file.</summary>
        public string FinishFileUpload(string id, string fileName)
        {
            var fileId = StoreUpload(ChunkedFileContent(id), fileName ?? ChunkedFileName(id));
            DeleteChunkedFile(id);
            return fileId;
        }

        public string ChunkedFileName(string id) => Path.GetFileName((string)ChunkInfo(id)["FileName"]);

        /// <summary>The content of a finished chunked file.</summary>
        public byte[] ChunkedFileContent(string id)
        {
            var content = Path.Combine(ChunkFolder(id), "content");
            return File.Exists(content) ? File.ReadAllBytes(content) : throw new ProfitException("Chunked file " + id + " has not been finished.");
        }

        public void DeleteChunkedFile(string id)
        {
            ChunkInfo(id);
            Directory.Delete(ChunkFolder(id), true);
        }

        private string ChunkFolder(string id)
        {
            if (!IsSafeId(id))
            {
                throw new ProfitException("Unknown chunked file " + id + ".");
            }

            return Path.Combine(Folder, "chunks", id);
        }

        private JObject ChunkInfo(string id)
        {
            var file = Path.Combine(ChunkFolder(id), "info.json");
            if (!File.Exists(file))
            {
                throw new ProfitException("Unknown chunked file " + id + ".");
            }

            return JObject.Parse(File.ReadAllText(file));
        }

        #endregion

        #region subjects

        public JArray SubjectTypes => JArray.Parse(File.ReadAllText(Path.Combine(Folder, "subjecttypes.json")));

        /// <summary>Creates subjects/{id}.json with its first attachment; returns the new id.</summary>
        public int CreateSubject(long subjectTypeId, string fileId, string fileName, string propertiesXml, string user)
        {
            lock (_lock)
            {
                var folder = Directory.CreateDirectory(Path.Combine(Folder, "subjects")).FullName;
                var id = Directory.GetFiles(folder, "*.json").Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                var subject = new JObject
                {
                    ["Id"] = id,
                    ["SubjectTypeId"] = subjectTypeId,
                    ["FileName"] = fileName,
                    ["Properties"] = propertiesXml,
                    ["User"] = user,
                    ["Attachments"] = new JArray(fileId)
                };
                WriteJson(Path.Combine("subjects", id + ".json"), subject);
                return id;
            }
        }

        public JObject GetSubject(int id)
        {
            var file = Path.Combine(Folder, "subjects", id + ".json");
            return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : null;
        }

        /// <summary>Replaces attachment <paramref name="oldFileId"/> of the subject by <paramref name="newFileId"/>.</summary>
        public void UpdateSubjectAttachment(int subjectId, string oldFileId, string newFileId)
        {
            lock (_lock)
            {
                var subject = GetSubject(subjectId) ?? throw new ProfitException($"Subject {subjectId} does not exist.");
                var attachments = (JArray)subject["Attachments"];
                var old = attachments.FirstOrDefault(a => (string)a == oldFileId) ?? throw new ProfitException($"Subject {subjectId} has no attachment {oldFileId}.");
                if (GetUpload(newFileId) == null)
                {
                    throw new ProfitException("Unknown file " + newFileId + ".");
                }

                old.Replace(newFileId);
                WriteJson(Path.Combine("subjects", subjectId + ".json"), subject);
            }
        }

        #endregion

        #region locks

        /// <summary>Takes the edit lock on an item for the user; false when another user holds it.</summary>
        public bool TryLock(string item, string user)
        {
            lock (_lock)
            {
                var locks = ReadJson("locks.json");
                var holder = (string)locks[item];
                if (holder != null && holder != user)
                {
                    return false;
                }

                locks[item] = user;
                WriteJson("locks.json", locks);
                return true;
            }
        }

        public bool HasLock(string item, string user)
        {
            lock (_lock)
            {
                return (string)ReadJson("locks.json")[item] == user;
            }
        }

        public void ReleaseLock(string item, string user)
        {
            lock (_lock)
            {
                var locks = ReadJson("locks.json");
                if ((string)locks[item] == user)
                {
                    locks.Remove(item);
                    WriteJson("locks.json", locks);
                }
            }
        }

        #endregion

        #region update info

        /// <summary>
        /// The rows of GetAppUpdateInfo: one row from update/update.json (FileURL pointing at the
        /// installer under update/, FileHash its MD5 unless the json gives one), none without it.
        /// </summary>
        public JArray UpdateRows()
        {
            var info = Path.Combine(Folder, "update", "update.json");
            if (!File.Exists(info))
            {
                return new JArray();
            }

            var update = JObject.Parse(File.ReadAllText(info));
            var fileName = (string)update["FileName"];
            var hash = (string)update["FileHash"] ?? Md5(File.ReadAllBytes(UpdateFile(fileName)));
            return new JArray(new JObject
            {
                ["Version"] = update["Version"],
                ["FileName"] = fileName,
                ["FileURL"] = RestUrl + "update/" + Uri.EscapeDataString(fileName),
                ["FileHash"] = hash,
                ["Comment"] = update["Comment"] ?? ""
            });
        }

        /// <summary>The installer file in update/, or null.</summary>
        public string UpdateFile(string fileName)
        {
            var file = Path.Combine(Folder, "update", SafeName(fileName));
            return fileName != "update.json" && File.Exists(file) ? file : null;
        }

        #endregion

        #region helpers

        public JObject ReadJson(string relativePath)
        {
            var file = Path.Combine(Folder, relativePath);
            return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }

        public void WriteJson(string relativePath, JToken value)
        {
            File.WriteAllText(Path.Combine(Folder, relativePath), value.ToString(Formatting.Indented));
        }

        public static string NewId() => Guid.NewGuid().ToString("N").ToUpperInvariant();

        public static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
            }
        }

        private static string SafeId(string id) => new string((id ?? "").Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '_').DefaultIfEmpty('_').ToArray());

        internal static bool IsSafeId(string id) => !string.IsNullOrEmpty(id) && id.All(c => char.IsLetterOrDigit(c) || c == '-' || c == '_');

        private static string SafeName(string fileName)
        {
            var name = Path.GetFileName(fileName ?? "");
            return string.IsNullOrEmpty(name) ? "file" : name;
        }

        #endregion
    }

    /// <summary>An error the Profit server reports to the caller as a SOAP fault.</summary>
    public class ProfitException : Exception
    {
        public ProfitException(string message, string errorNumber = null) : base(message)
        {
            ErrorNumber = errorNumber;
        }

        /// <summary>The number put in the fault detail's ErrorNumber, when set.</summary>
        public string ErrorNumber { get; }
    }
}
