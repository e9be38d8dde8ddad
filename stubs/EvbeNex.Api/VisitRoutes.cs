// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// VisitApiConfig: the visits sales staff plan with their customers, the reports they write on them,
    /// and their managers' approval or rejection of those reports
    /// </summary>
    public static class VisitRoutes
    {
        private const int PageSize = 10;

        public static void Map(WebApplication app, Store store)
        {
            var config = new VisitApiConfig();
            var data = Store.LoadSeed<VisitData>("Visits");
            foreach (var record in data.Visits)
            {
                record.Visit.StartDate = DateTime.Today.AddDays(record.Day);
                record.Visit.CreatedTime = DateTime.Today.AddDays(Math.Min(record.Day, 0) - 3).AddHours(9);
                if (record.Visit.ReportDate != null)
                {
                    // the seed's report and answer times follow the visit's day
                    record.Visit.ReportDate = record.Visit.StartDate.AddHours(17);
                    record.Visit.FeedbackTime = record.Visit.StartDate.AddDays(1).AddHours(8.5);
                    record.History.ForEach(x => x.UpdatedTime = x.VisitReportStatus == VisitReportStatus.Sent ? record.Visit.ReportDate.Value : record.Visit.FeedbackTime);
                }
            }

            #region dashboard, lists and counts

            app.MapApi("GET", config.GetVisitDashborad, true, store, request => Locked(store, () =>
                ApiRoute.Json(Upcoming(data, request.User, null).Take(3).Select(ToShort).ToList())));

            app.MapApi("GET", config.GetReportDashboard, true, store, request => Locked(store, () =>
                ApiRoute.Json(Reports(data, request.User, null).Take(3).Select(ToShort).ToList())));

            app.MapApi("GET", config.GetReceivedReportDashboard, true, store, request => Locked(store, () =>
                ApiRoute.Json(Received(data, request.User, null).Take(3).Select(ToShort).ToList())));

            app.MapApi("POST", config.GetVisitFilter, true, store, request => Locked(store, () =>
                Page(request, Upcoming(data, request.User, request.Body<VisitFilter>()))));

            app.MapApi("POST", config.GetReportsByFilter, true, store, request => Locked(store, () =>
                Page(request, WithStatus(Reports(data, request.User, request.Body<VisitFilter>()), request.Body<VisitFilter>()))));

            app.MapApi("POST", config.GetReceivedReportFilter, true, store, request => Locked(store, () =>
                Page(request, WithStatus(Received(data, request.User, request.Body<VisitFilter>()), request.Body<VisitFilter>()))));

            app.MapApi("POST", config.GetVisitReportCount, true, store, request => Locked(store, () =>
            {
                var filter = request.Body<VisitFilter>();
                var count = Count(Reports(data, request.User, filter));
                count.VisitCount = Upcoming(data, request.User, filter).Count();
                return ApiRoute.Json(count);
            }));

            app.MapApi("POST", config.GetReceivedReportCount, true, store, request => Locked(store, () =>
            {
                var received = Received(data, request.User, request.Body<VisitFilter>()).ToList();
                var count = Count(received);
                count.VisitCount = received.Count;
                return ApiRoute.Json(count);
            }));

            #endregion

            #region choices

            app.MapApi("GET", config.GetVisitTypes, true, store, request => ApiRoute.Json(data.VisitTypes
                .Select(x => new VisitType { VisitTypeId = x.Id, No = x.No, VisitTypeText = x.TextFor(request.User) }).ToList()));

            app.MapApi("GET", config.GetVisitReasons, true, store, request => ApiRoute.Json(data.VisitReasons
                .Select(x => new VisitReason { VisitReasonId = x.Id, No = x.No, VisitReasonText = x.TextFor(request.User) }).ToList()));

            app.MapApi("GET", config.GetMySalemans, true, store, request => Locked(store, () =>
                ApiRoute.Json(SalesOf(data, request.User)
                    .Select(id => store.Users.FirstOrDefault(x => x.User.Id == id))
                    .Where(x => x != null)
                    .Select(x => new MySaleMansResponse { SaleManId = x.User.Id, SaleManName = x.User.FullName }).ToList())));

            #endregion

            #region one visit

            app.MapApi("GET", config.GetVisitById, true, store, request => Locked(store, () =>
            {
                var record = Find(data, request.Args[0]);
                if (record == null || (record.Visit.SalesManId != request.User.User.Id && record.Visit.SaleManagerId != request.User.User.Id))
                {
                    return Results.NotFound();
                }

                return ApiRoute.Json(ToResponse(record));
            }));

            app.MapApi("GET", config.GetVisitReportHistories, true, store, request => Locked(store, () =>
            {
                var record = Find(data, request.Args[0]);
                if (record == null || (record.Visit.SalesManId != request.User.User.Id && record.Visit.SaleManagerId != request.User.User.Id))
                {
                    return Results.NotFound();
                }

                return ApiRoute.Json(record.History.OrderByDescending(x => x.UpdatedTime).ToList());
            }));

            app.MapApi("POST", config.CreateVisit, true, store, request =>
            {
                var visit = BodyOf<Visit>(request);
                if (!(request.User.User.Role is UserRole.Sales or UserRole.Rep))
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }

                if (visit == null)
                {
                    return Results.BadRequest();
                }

                var customer = CustomerOf(request, visit.CustomerId);
                lock (store.Lock)
                {
                    var type = data.VisitTypes.FirstOrDefault(x => x.Id == visit.VisitTypeId && x.No != 0);
                    var reason = data.VisitReasons.FirstOrDefault(x => x.Id == visit.VisitReasonId && x.No != 0);
                    if (customer == null || type == null || reason == null || visit.StartDate.Date < DateTime.Today || string.IsNullOrWhiteSpace(visit.Location))
                    {
                        return Results.BadRequest();
                    }

                    var record = visit.Id == Guid.Empty ? null : Find(data, visit.Id.ToString());
                    if (visit.Id != Guid.Empty && (record == null || record.Visit.SalesManId != request.User.User.Id || record.Visit.VisitReportStatus != null))
                    {
                        return Results.BadRequest();
                    }

                    if (record == null)
                    {
                        record = new VisitRecord
                        {
                            Visit = new VisitResponse
                            {
                                Id = Guid.NewGuid(),
                                CreatedTime = DateTime.Now,
                                SalesManId = request.User.User.Id,
                                FullName = request.User.User.FullName,
                                SaleManagerId = data.Managers.FirstOrDefault(x => x.Value.Contains(request.User.User.Id)).Key
                            }
                        };
                        data.Visits.Add(record);
                    }

                    var stored = record.Visit;
                    stored.CustomerId = customer.Id;
                    stored.CustomerName = customer.Name;
                    stored.CustomerCode = customer.CustomerCode;
                    stored.PotentialCode = customer.PotentialCode;
                    stored.StartDate = visit.StartDate.Date;
                    stored.VisitTypeId = type.Id;
                    stored.VisitTypeText = type.TextFor(request.User);
                    stored.VisitTypeOtherText = visit.VisitTypeOtherText;
                    stored.VisitReasonId = reason.Id;
                    stored.VisitReasonText = reason.TextFor(request.User);
                    stored.VisitReasonOtherText = visit.VisitReasonOtherText;
                    stored.ProUserContactText = visit.ProUserContactText;
                    stored.Location = visit.Location;
                    stored.Participants = visit.Participants;
                    return ApiRoute.Json(stored.Id);
                }
            });

            app.MapApi("POST", config.DeleteVisit, true, store, request => Locked(store, () =>
            {
                var record = Find(data, request.Args[0]);
                if (record == null || record.Visit.SalesManId != request.User.User.Id)
                {
                    return Results.NotFound();
                }

                if (record.Visit.VisitReportStatus != null)
                {
                    return Results.BadRequest();
                }

                data.Visits.Remove(record);
                return ApiRoute.Json(record.Visit.Id);
            }));

            app.MapApi("POST", config.UpdateReport, true, store, request => Locked(store, () =>
            {
                var report = BodyOf<Visit>(request);
                var record = report == null ? null : Find(data, report.Id.ToString());
                if (record == null || record.Visit.SalesManId != request.User.User.Id)
                {
                    return Results.NotFound();
                }

                var attachments = report.VisitAttachments ?? new List<VisitAttachment>();
                if (string.IsNullOrWhiteSpace(report.Content) || report.Content.Length >= 1000 || attachments.Count > 6
                    || record.Visit.VisitReportStatus == VisitReportStatus.Approved
                    || (report.NextVisit != null && report.NextVisit.Value.Date < record.Visit.StartDate.Date))
                {
                    return Results.BadRequest();
                }

                // a file sent again without content is one the report already had
                var kept = new List<VisitAttachment>();
                foreach (var attachment in attachments)
                {
                    var old = record.Attachments.FirstOrDefault(x => x.AttachmentName == attachment.AttachmentName);
                    if (string.IsNullOrEmpty(attachment.Base64String) && old == null)
                    {
                        return Results.BadRequest();
                    }

                    kept.Add(string.IsNullOrEmpty(attachment.Base64String) ? old : new VisitAttachment
                    {
                        AttachmentName = attachment.AttachmentName,
                        Base64String = attachment.Base64String,
                        Path = $"Uploads/Visits/{record.Visit.Id:N}/{Uri.EscapeDataString(attachment.AttachmentName ?? "file")}"
                    });
                }

                record.Attachments = kept;
                record.Visit.Content = report.Content;
                record.Visit.NextVisit = report.NextVisit?.Date;
                record.Visit.ReportDate = DateTime.Now;
                record.Visit.VisitReportStatus = VisitReportStatus.Sent;
                record.History.Add(new VisitReportHistory { VisitReportStatus = VisitReportStatus.Sent, SaleManagerName = request.User.User.FullName, UpdatedTime = DateTime.Now });
                return ApiRoute.Json(record.Visit.Id);
            }));

            app.MapApi("POST", config.ApproveReport, true, store, request => Locked(store, () => Feedback(data, request, VisitReportStatus.Approved)));
            app.MapApi("POST", config.RejectReport, true, store, request => Locked(store, () => Feedback(data, request, VisitReportStatus.Rejected)));

            // a report's file, at the path it was given
            app.MapGet("/Uploads/Visits/{id}/{name}", (string id, string name) => Locked(store, () =>
            {
                var file = Find(data, id)?.Attachments.FirstOrDefault(x => x.AttachmentName == name);
                return file == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String(file.Base64String), "application/octet-stream");
            }));

            #endregion
        }

        #region answers

        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// The customer as this server's my-customer area gives it to the same user (null when it gives none)
        /// </summary>
        private static CustomerInfoDto CustomerOf(ApiRequest request, Guid customerId)
        {
            var url = $"{request.Context.Request.Scheme}://{request.Context.Request.Host}/" + string.Format(new MyCustomerApiConfig().GetMyCustomerInfo, customerId);
            using (var message = new HttpRequestMessage(HttpMethod.Get, url))
            {
                message.Headers.Add("AccessToken", ApiRoute.TokenOf(request.Context));
                var response = Http.Send(message);
                return response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<CustomerInfoDto>(response.Content.ReadAsStringAsync().Result) : null;
            }
        }

        /// <summary>
        /// The JSON body, or default when it is missing or not of that shape
        /// </summary>
        private static T BodyOf<T>(ApiRequest request)
        {
            try
            {
                return request.Body<T>();
            }
            catch (JsonException)
            {
                return default(T);
            }
        }

        private static IResult Locked(Store store, Func<IResult> answer)
        {
            lock (store.Lock)
            {
                return answer();
            }
        }

        /// <summary>
        /// The manager approves or rejects a report sent to him, with an optional comment
        /// </summary>
        private static IResult Feedback(VisitData data, ApiRequest request, VisitReportStatus status)
        {
            var feedback = BodyOf<VisitFeedback>(request);
            var record = feedback?.VisitId == null ? null : Find(data, feedback.VisitId.ToString());
            if (record == null || record.Visit.SaleManagerId != request.User.User.Id)
            {
                return Results.NotFound();
            }

            if (record.Visit.VisitReportStatus != VisitReportStatus.Sent || feedback.Content?.Length > 500)
            {
                return Results.BadRequest();
            }

            record.Visit.VisitReportStatus = status;
            record.Visit.FeedbackContent = feedback.Content;
            record.Visit.FeedbackBy = request.User.User.FullName;
            record.Visit.FeedbackTime = DateTime.Now;
            record.History.Add(new VisitReportHistory { VisitReportStatus = status, SaleManagerName = request.User.User.FullName, NoteFromSaleManager = feedback.Content, UpdatedTime = DateTime.Now });
            return ApiRoute.Json(record.Visit.Id);
        }

        private static IResult Page(ApiRequest request, IEnumerable<VisitRecord> records)
        {
            if (!int.TryParse(request.Args[0], out var page) || page < 0)
            {
                return Results.BadRequest();
            }

            return ApiRoute.Json(records.Skip(page * PageSize).Take(PageSize).Select(ToShort).ToList());
        }

        private static VisitReportCount Count(IEnumerable<VisitRecord> records)
        {
            var statuses = records.Select(x => x.Visit.VisitReportStatus).ToList();
            return new VisitReportCount
            {
                ReportNotYetUpdatedCount = statuses.Count(x => x == null || x == VisitReportStatus.NotCreated || x == VisitReportStatus.Draft),
                ReportSentCount = statuses.Count(x => x == VisitReportStatus.Sent),
                ReportApprovedCount = statuses.Count(x => x == VisitReportStatus.Approved),
                ReportRejectedCount = statuses.Count(x => x == VisitReportStatus.Rejected)
            };
        }

        private static ShortVisit ToShort(VisitRecord record)
        {
            var visit = record.Visit;
            return new ShortVisit
            {
                Id = visit.Id,
                CustomerCode = visit.CustomerCode ?? visit.PotentialCode,
                CustomerName = visit.CustomerName,
                StartDate = visit.StartDate,
                VisitReportStatus = visit.VisitReportStatus,
                VisitTypeId = visit.VisitTypeId,
                VisitTypeText = visit.VisitTypeOtherText ?? visit.VisitTypeText,
                VisitTypeOtherText = visit.VisitTypeOtherText,
                VisitReasonId = visit.VisitReasonId,
                VisitReasonText = visit.VisitReasonText,
                VisitReasonOtherText = visit.VisitReasonOtherText,
                Location = visit.Location,
                FeedbackContent = visit.FeedbackContent,
                FeedbackBy = visit.FeedbackBy,
                FeedbackTime = visit.FeedbackContent == null ? null : visit.FeedbackTime.ToString("dd/MM/yyyy HH:mm")
            };
        }

        /// <summary>
        /// The visit as the detail screen reads it: the attachments by name and path (their content stays here)
        /// </summary>
        private static VisitResponse ToResponse(VisitRecord record)
        {
            var visit = JsonConvert.DeserializeObject<VisitResponse>(JsonConvert.SerializeObject(record.Visit));
            visit.VisitAttachments = record.Attachments.Select(x => new VisitAttachment { AttachmentName = x.AttachmentName, Path = x.Path }).ToList();
            return visit;
        }

        #endregion

        #region queries

        private static VisitRecord Find(VisitData data, string id)
            => Guid.TryParse(id, out var visitId) ? data.Visits.FirstOrDefault(x => x.Visit.Id == visitId) : null;

        private static IEnumerable<Guid> SalesOf(VisitData data, Account user)
            => data.Managers.TryGetValue(user.User.Id, out var sales) ? sales : new List<Guid>();

        /// <summary>
        /// The user's own visits that match the filter's customer, type, dates and (for a manager) salesman
        /// </summary>
        private static IEnumerable<VisitRecord> Matching(IEnumerable<VisitRecord> records, VisitFilter filter)
        {
            if (filter == null)
            {
                return records;
            }

            return records.Where(x => (filter.CustomerId == null || x.Visit.CustomerId == filter.CustomerId)
                && (filter.VisitTypeId == null || filter.VisitTypeId == Guid.Empty || x.Visit.VisitTypeId == filter.VisitTypeId)
                && (filter.SaleManId == null || x.Visit.SalesManId == filter.SaleManId)
                && (filter.StartDate == null || x.Visit.StartDate.Date >= filter.StartDate.Value.Date)
                && (filter.EndDate == null || x.Visit.StartDate.Date <= filter.EndDate.Value.Date));
        }

        /// <summary>
        /// Visits still to come, with no report yet, soonest first
        /// </summary>
        private static IEnumerable<VisitRecord> Upcoming(VisitData data, Account user, VisitFilter filter)
            => Matching(data.Visits.Where(x => x.Visit.SalesManId == user.User.Id && x.Visit.VisitReportStatus == null && x.Visit.StartDate.Date >= DateTime.Today), filter)
                .OrderBy(x => x.Visit.StartDate);

        /// <summary>
        /// The user's reports: visits whose day has come or whose report is written, latest first
        /// </summary>
        private static IEnumerable<VisitRecord> Reports(VisitData data, Account user, VisitFilter filter)
            => Matching(data.Visits.Where(x => x.Visit.SalesManId == user.User.Id && (x.Visit.VisitReportStatus != null || x.Visit.StartDate.Date <= DateTime.Today)), filter)
                .OrderByDescending(x => x.Visit.StartDate);

        /// <summary>
        /// Reports the manager's salesmen sent him, the ones still to answer first
        /// </summary>
        private static IEnumerable<VisitRecord> Received(VisitData data, Account user, VisitFilter filter)
            => Matching(data.Visits.Where(x => x.Visit.SaleManagerId == user.User.Id && x.Visit.VisitReportStatus != null && x.Visit.VisitReportStatus != VisitReportStatus.NotCreated), filter)
                .OrderBy(x => x.Visit.VisitReportStatus == VisitReportStatus.Sent ? 0 : 1).ThenByDescending(x => x.Visit.ReportDate);

        /// <summary>
        /// Narrows to the filter's status; All, none and Draft (the list's default) keep every status
        /// </summary>
        private static IEnumerable<VisitRecord> WithStatus(IEnumerable<VisitRecord> records, VisitFilter filter)
        {
            var status = filter?.Status;
            if (status == null || status == VisitReportStatus.All || status == VisitReportStatus.Draft)
            {
                return records;
            }

            return records.Where(x => status == VisitReportStatus.NotCreated ? x.Visit.VisitReportStatus == null : x.Visit.VisitReportStatus == status);
        }

        #endregion
    }

    public class VisitData
    {
        /// <summary>
        /// Each sales manager's id, to the ids of the salesmen whose reports he answers
        /// </summary>
        public Dictionary<Guid, List<Guid>> Managers { get; set; } = new Dictionary<Guid, List<Guid>>();

        public List<VisitChoice> VisitTypes { get; set; } = new List<VisitChoice>();

        public List<VisitChoice> VisitReasons { get; set; } = new List<VisitChoice>();

        public List<VisitRecord> Visits { get; set; } = new List<VisitRecord>();
    }

    /// <summary>
    /// A type or reason of visit; No 0 is the "All" row of the filters
    /// </summary>
    public class VisitChoice
    {
        public Guid Id { get; set; }

        public int No { get; set; }

        public string VN { get; set; }

        public string CAM { get; set; }

        public string TextFor(Account user) => user.User.Country == Country.VN ? VN : CAM;
    }

    public class VisitRecord
    {
        /// <summary>
        /// The seeded visit's day, counted from today
        /// </summary>
        public int Day { get; set; }

        public VisitResponse Visit { get; set; }

        public List<VisitAttachment> Attachments { get; set; } = new List<VisitAttachment>();

        public List<VisitReportHistory> History { get; set; } = new List<VisitReportHistory>();
    }
}
