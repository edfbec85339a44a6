using System;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;
using Newtonsoft.Json;

namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// A notification from an environment's hub. Its body is JSON, for example
    /// {"type":1,"fileType":2,"fileName":"Omzet.xlsx","url":"https://host/fileconnector/conn/item"};
    /// type is a NotificationMessageType, fileType a NotificationFileType (both by number),
    /// url the file's download address (FileReady, Print) or the page to open (Url), message the
    /// text shown for FileStarted and FileFailed, printerName and copies the print job.
    /// </summary>
    internal class NotificationMessage
    {
        private ProcessIcon _processIcon;

        [JsonIgnore]
        public Guid MessageId { get; set; }

        [JsonIgnore]
        public string EnvironmentId { get; set; }

        [JsonProperty("type")]
        public NotificationMessageType Type { get; set; }

        [JsonProperty("fileType")]
        public NotificationFileType FileType { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("printerName")]
        public string PrinterName { get; set; }

        [JsonProperty("copies")]
        public int Copies { get; set; }

        /// <summary>
        /// Shows the balloon for the notification, opens its URL or queues its print job. A
        /// file-ready balloon marks itself on the icon, so only a click on it opens the file.
        /// </summary>
        public async Task InitializeAsync(ProcessIcon processIcon)
        {
            _processIcon = processIcon;

            switch (Type)
            {
                case NotificationMessageType.Connected:
                    processIcon.ShowEnvironmentInfoMessage(EnvironmentId, "Connected");
                    break;
                case NotificationMessageType.FileReady:
                    processIcon.ShowEnvironmentInfoMessage(EnvironmentId, GetFileReadyText());
                    processIcon.NotifyIcon.Tag = this;
                    break;
                case NotificationMessageType.FileStarted:
                    processIcon.ShowEnvironmentInfoMessage(EnvironmentId, Message);
                    break;
                case NotificationMessageType.FileFailed:
                    processIcon.ShowEnvironmentErrorMessage(EnvironmentId, Message);
                    break;
                case NotificationMessageType.Url:
                    ProcessHelper.Open(Url);
                    break;
                case NotificationMessageType.Print:
                    await PrintHandler.AddPrintJob(new PrintInfo
                    {
                        Copies = Copies,
                        PrinterName = PrinterName,
                        DownloadUrl = Url,
                        FileName = FileName,
                        EnvironmentId = EnvironmentId
                    });
                    break;
            }
        }

        /// <summary>
        /// Downloads the ready file and opens it; other notifications do nothing on a click.
        /// </summary>
        public async Task HandleClick()
        {
            if (Type != NotificationMessageType.FileReady)
            {
                return;
            }

            var settings = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(EnvironmentId);
            var localFilePath = await FileDownloader.GetFileAsync(settings, Url, FileName);

            if (localFilePath == null)
            {
                _processIcon.ShowEnvironmentErrorMessage(EnvironmentId, SR.NotificationFileNotFound);
                return;
            }

            ProcessHelper.Open(localFilePath);
        }

        private string GetFileReadyText()
        {
            switch (FileType)
            {
                case NotificationFileType.View:
                    return SR.ViewReady(FileName);
                case NotificationFileType.Analysis:
                    return SR.AnalysisReady(FileName);
                case NotificationFileType.AnalysisEdit:
                    return SR.AnalysisReadyEdit(FileName);
                case NotificationFileType.Attachment:
                    return SR.AttachmentReadyEdit(FileName);
                case NotificationFileType.DocGen:
                    return SR.DocumentReady(FileName);
                case NotificationFileType.DocGenEdit:
                    return SR.DocumentEditReady(FileName);
                default:
                    return SR.ReportEditReady(FileName);
            }
        }
    }

    internal static class NotificationMessageFactory
    {
        /// <summary>
        /// Reads the notification's JSON body and tags it with its id and environment.
        /// </summary>
        public static NotificationMessage Create(Notification notification, string environmentId)
        {
            var message = JsonConvert.DeserializeObject<NotificationMessage>(notification.Body);
            message.MessageId = notification.Id;
            message.EnvironmentId = environmentId;
            return message;
        }
    }
}
