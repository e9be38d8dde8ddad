/*
 * Uploads a list of in-memory images for one owner id, yielding a bool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IAttachmentService
    {
        Task<bool> Upload(Guid ownerId, List<MemoryStream> images);
    }
}
