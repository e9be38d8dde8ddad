/*
 * Async contract for visits and their reports: three dashboard lists and three filtered lists of
 * ShortVisit, counts per VisitFilter, full lookup, creation and editing, and approval or rejection
 * through VisitFeedback. It also supplies visit types, visit reasons, a MySaleMansResponse list
 * and report history keyed by an order id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IVisitReportService
    {
        Task<List<ShortVisit>> GetVisitDashboard();
        Task<List<ShortVisit>> GetReportDashboard();
        Task<List<ShortVisit>> GetReceivedReportDashboard();
        /// <summary>
        /// These three filter queries take an int page with a VisitFilter, rather than the from and
        /// count pair used by other services.
        /// </summary>
        Task<List<ShortVisit>> GetVisitFilter(int page, VisitFilter visitFilter);
        Task<List<ShortVisit>> GetReportsFilter(int page, VisitFilter visitFilter);
        Task<List<ShortVisit>> GetReceivedReportFilter(int page, VisitFilter visitFilter);
        Task<VisitResponse> GetVisitById(Guid id);
        /// <summary>
        /// Create, delete, update, approve and reject all return a Guid rather than a bool.
        /// </summary>
        Task<Guid> CreateVisit(Visit model);
        Task<List<VisitType>> GetVisitType();
        Task<List<VisitReason>> GetVisitReason();
        Task<Guid> DeleteVisit(Guid visitId);
        Task<VisitReportCount> GetVisitReportCount(VisitFilter visitFilter);
        Task<Guid> UpdateReport(Visit model);
        Task<Guid> ApproveReport(VisitFeedback model);
        Task<Guid> RejectReport(VisitFeedback model);
        Task<VisitReportCount> GetReceivedReportCount(VisitFilter visitFilter);
        Task<List<MySaleMansResponse>> GetMySaleMans();
        Task<List<VisitReportHistory>> GetVisitReportHistories(Guid orderId);
    }
}
