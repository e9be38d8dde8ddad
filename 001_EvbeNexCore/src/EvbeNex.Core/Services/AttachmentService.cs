/*
 * Uploads in-memory images as base64 strings inside a JSON body, either for a support request or
 * for a visit. Both methods follow the same rules. A null list returns false, and an empty list
 * returns true without any request. Otherwise the result is true only when the response passes
 * PreHandleResponse, reports Success and has status exactly 200.
 */
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.InputArgumentModels;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Plugin.File;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services
{
    public class AttachmentService : BaseService, IAttachmentService
    {
        private IMvxFileStore _fileStore;
        private SupportApiConfig _supportApiConfig;
        private VisitApiConfig _visitApiConfig;
        public AttachmentService(IDataModel dataModel, IMvxFileStore fileStore, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _fileStore = fileStore;
            _supportApiConfig = new SupportApiConfig();
            _visitApiConfig = new VisitApiConfig();
        }

        /// <summary>
        /// Each stream's whole contents become one base64 string, read through ToArray whatever the
        /// stream's Position is, so three streams send three entries. Base64 grows the data by
        /// about a third: 3 MB of images goes out as about 4 MB of text.
        /// </summary>
        public async Task<bool> Upload(Guid questionId, List<MemoryStream> images)
        {
            if (images != null)
            {
                if (images.Count == 0)
                {
                    return true;
                }
                else
                {
                    var imagesBase64 = images.Select(i => Convert.ToBase64String(i.ToArray())).ToList();
                    var content = new StringContent(JsonHelper.Serialize(new SupportRequestImage
                    {
                        SupportRequestId = questionId,
                        Attachments = imagesBase64
                    }), Encoding.UTF8, "application/json");
                    var response = await ApiHelper.Post(_supportApiConfig.PostSupportRequestImages, content);
                    if (PreHandleResponse(response) && response.Success)
                    {
                        // A success status other than 200, such as 201 Created, still returns
                        // false.
                        return response.StatusCode == HttpStatusCode.OK;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Same as Upload, but posts to the visit endpoint with the visit id in UploadFileData's
        /// lowercase id property.
        /// </summary>
        public async Task<bool> UploadAttachFile(Guid visitId, List<MemoryStream> images)
        {
            if (images != null)
            {
                if (images.Count == 0)
                {
                    return true;
                }
                else
                {
                    var imagesBase64 = images.Select(i => Convert.ToBase64String(i.ToArray())).ToList();
                    var content = new StringContent(JsonHelper.Serialize(new UploadFileData
                    {
                        id = visitId,
                        Attachments = imagesBase64
                    }), Encoding.UTF8, "application/json");
                    var response = await ApiHelper.Post(_visitApiConfig.UploadFileInVisit, content);
                    if (PreHandleResponse(response) && response.Success)
                    {
                        return response.StatusCode == HttpStatusCode.OK;
                    }
                }
            }

            return false;
        }
    }
}
