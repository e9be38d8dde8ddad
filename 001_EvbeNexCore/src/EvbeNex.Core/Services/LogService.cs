/*
 * Uploads a set of log files to the log endpoint as one multipart form request and reports whether
 * the server accepted them. Files are read through an IFileHelper resolved from the MvvmCross
 * container, and the endpoint comes from LogApiConfig. The reply counts as success only when
 * PreHandleResponse passes, Success is set and the body deserializes to true.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using MvvmCross;

namespace EvbeNex.Core.Services
{
    public class LogService : BaseService, ILogService
    {
        private readonly LogApiConfig _config;

        public LogService(IDataModel dataModel, WebApiHelper apiHelper)
            : base(dataModel, apiHelper)
        {
            _config = new LogApiConfig();
        }

        public async Task<bool> SendLogs(List<string> filePaths)
        {
            MultipartFormDataContent files = new MultipartFormDataContent();

            // The helper is resolved from the container on each call, not injected, so a
            // registration must exist before this runs.
            IFileHelper fileHelper = Mvx.IoCProvider.Resolve<IFileHelper>();

            foreach (string filePath in filePaths)
            {
                byte[] bytes = fileHelper.GetBytes(filePath);

                // Unreadable files (null bytes) are skipped, so the request is still posted even
                // when none were added.
                if (bytes != null)
                {
                    // Each part is named by the file name without its extension and carries the
                    // full file name; for example "/logs/app.txt" becomes part "app" with file
                    // name "app.txt".
                    files.Add(new ByteArrayContent(bytes), System.IO.Path.GetFileNameWithoutExtension(filePath), System.IO.Path.GetFileName(filePath));
                }
            }

            var response = await ApiHelper.Post(_config.SendLogs, files);

            // The && chain short-circuits, so the body is deserialized only after both checks
            // pass.
            return PreHandleResponse(response) && response.Success && JsonHelper.Deserialize<bool>(response.RawContent);
        }
    }
}
