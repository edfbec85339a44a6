using System;
using System.IO;
using Jalrator.Profit.Office.Analysis;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Contains distributed analysis parameters.
    /// </summary>
    /// <remarks>
    /// This class should contain (and expose) all parameters defining
    /// and identifying the requested analysis. The same instance shall
    /// then be passed to the consumers of this analysis:
    /// - AnalysisHandler and
    /// - Office application.
    /// 
    /// Until the class has been passed to both, it can may added some new
    /// persistent public properties until the implementation is allowed
    /// to modify their behavior.
    /// 
    /// This class is responsible for (de)serialization of its own content.
    /// Any newly added public property should also be added to the serialization
    /// methods which must respect the changes by increasing version number.
    /// When the modified instance is serialized and deserialized, all new
    /// properties should be correctly set when the version numbers of both instances match.
    /// The version check is performed by the deserialization.
    /// </remarks>
    public class DistributedAnalysisInfo : SerializableItem
    {
        /// <summary>
        /// Written first by SerializeData. DeserializeData rejects any other value, so raise it
        /// whenever the field layout below changes.
        /// </summary>
        const int _version = 1;

        /// <summary>
        /// Rebuilds an instance from text produced by GetDataBase64. Throws on malformed Base64 or
        /// on a version mismatch.
        /// </summary>
        public DistributedAnalysisInfo(string data)
        {
            SetDataBase64(data);
        }

        public DistributedAnalysisInfo(AnalysisStartupMode startupMode, string environmentId, string systemId,
            string analysisId, string documentToken, bool isUnattended, bool isGenerated)
        {
            this.StartupMode = startupMode;
            this.EnvironmentId = environmentId;
            this.SystemId = systemId;
            this.AnalysisId = analysisId;
            this.DocumentToken = documentToken;
            this.IsUnattended = isUnattended;
            this.IsGenerated = isGenerated;
        }

        public string AnalysisId { get; set; }

        public string DocumentToken { get; set; }

        public string EnvironmentId { get; set; }

        public string HandlerData { get; set; }

        public string InMemoryViewMetaData { get; set; }

        public bool IsGenerated { get; set; }

        public bool IsUnattended { get; set; }

        public byte[] MemberFilterData { get; set; }

        public AnalysisStartupMode StartupMode { get; set; }

        public string SystemId { get; set; }

        /// <summary>
        /// Reads fields in exactly the order SerializeData writes them. Reordering either side
        /// shifts every later field.
        /// </summary>
        protected override void DeserializeData(BinaryReader reader)
        {
            int version = reader.ReadInt32();

            if (version != _version)
            {
                throw new Exception("Unsupported version: " + version);
            }

            // The enum is stored as its Int32 value, so renumbering AnalysisStartupMode members
            // changes the meaning of stored data.
            this.StartupMode = (AnalysisStartupMode)reader.ReadInt32();
            this.EnvironmentId = reader.ReadString();
            this.SystemId = reader.ReadString();
            this.AnalysisId = reader.ReadString();
            this.DocumentToken = reader.ReadNullableString();
            this.IsUnattended = reader.ReadBoolean();
            this.IsGenerated = reader.ReadBoolean();
            this.InMemoryViewMetaData = reader.ReadNullableString();
            this.HandlerData = reader.ReadNullableString();
            this.MemberFilterData = reader.ReadByteArray();
        }

        /// <summary>
        /// EnvironmentId, SystemId and AnalysisId go through BinaryWriter.Write(string), which
        /// throws on null. The other reference fields use null-aware encodings.
        /// </summary>
        protected override void SerializeData(BinaryWriter writer)
        {
            writer.Write(_version);
            writer.Write((int)this.StartupMode);
            writer.Write(this.EnvironmentId);
            writer.Write(this.SystemId);
            writer.Write(this.AnalysisId);
            writer.WriteNullableString(this.DocumentToken);
            writer.Write(this.IsUnattended);
            writer.Write(this.IsGenerated);
            writer.WriteNullableString(this.InMemoryViewMetaData);
            writer.WriteNullableString(this.HandlerData);
            writer.WriteByteArray(this.MemberFilterData);
        }
    }
}
