/*
 * Declares the asynchronous promotion contract: paged listing and an unread count wrapped in
 * ResponseMessage, single lookups by Guid, and status updates that report success only as a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Models;
namespace EvbeNex.Core.Services.Inteface
{
    public interface IPromotionService
    {
        /// <summary>
        /// from and count select a slice of the list, and the result comes inside a ResponseMessage
        /// rather than as a bare list.
        /// </summary>
        Task<ResponseMessage<List<Promotion>>> GetPromotionByRange(Guid proUserId, int from, int count);
        Task<ResponseMessage<int>> GetUnreadTopic();

        Task<bool> UpdatePromotionStatus(Guid proUserId, Guid promotionId);

        Task<Promotion> GetById(Guid id);

        /// <summary>
        /// Returns a Promotion, not a separate customer-file type, even though the key passed in is
        /// a customer file id.
        /// </summary>
        Task<Promotion> GetCustomerFileById(Guid id);

        Task<bool> UpdateCustomerFileStatus(Guid customerFileId, Guid termId);
        Task<bool> ConfirmReveiceFile(Guid customerFileId, Guid proUserId);

        Task<DiscountDeptTaCs> GetLatestDiscountDeptTaCs();
    }
}
