/*
 * Async support-request contract covering submission, several paged listings that each take a from
 * offset and a count, lookup by id, per-status counts, filtered queries and updates. Status and
 * rating changes return only a bool, so callers learn whether the call succeeded but do not get
 * the updated record.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ISupportService
    {
        Task<SupportRequest> SendSupportRequest(SupportRequest request);
        Task<List<SupportRequest>> GetSupportsByRange(int from, int count);
        Task<List<SupportRequest>> GetSupportsByCustomer(int from, int count);
        Task<List<SupportRequest>> GetSupportsBySupporter(int from, int count);
        Task<SupportRequest> GetSupportsById(Guid supportRequestId);
        Task<List<SupportRequestCountByStatus>> CountSupportsBySupportStatus();
        Task<List<SupportRequest>> GetFilteredSupports(SupportRequestFilter supportRequestFilter);
        /// <summary>
        /// answerContent defaults to null, so callers can change the status without supplying any
        /// answer text.
        /// </summary>
        Task<bool> UpdateQuestionStatus(Guid questionId, SupportStatus supportStatus, String answerContent = null);
        Task<bool> UpdateQuestionRating(Guid questionId, int vote);
    }
}
