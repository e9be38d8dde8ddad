// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// PromotionApiConfig: business info for pro customers (promotions of their country, discount-debt files sent to them),
    /// read marks, the discount-debt terms, confirmation that a file was received
    /// </summary>
    public static class PromotionRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var config = new PromotionApiConfig();
            var data = Store.LoadSeed<PromotionsData>("Promotions");

            app.MapApi("GET", config.GetByRange, true, store, request => ForProUser(store, request, () => ByRange(data, request)));
            app.MapApi("GET", config.TotalUnread, true, store, request => ForProUser(store, request,
                () => ApiRoute.Json(data.VisibleTo(request.User).Count(x => !x.ReadBy.Contains(request.User.User.Id)))));
            app.MapApi("GET", config.GetById, true, store, request => ForProUser(store, request,
                () => WithRecord(data, request, 0, PromotionType.PROMOTION, record => ApiRoute.Json(record.DtoFor(request.User)))));
            app.MapApi("GET", config.GetCustomerFileById, true, store, request => ForProUser(store, request,
                () => WithRecord(data, request, 0, PromotionType.DISCOUNT_DEBT, record => record.AcceptedTerms.ContainsKey(request.User.User.Id)
                    ? ApiRoute.Json(record.DtoFor(request.User))
                    : Results.StatusCode(StatusCodes.Status403Forbidden))));
            app.MapApi("POST", config.UpdateStatus, true, store, request => ForProUser(store, request,
                () => WithRecord(data, request, 0, null, record => MarkRead(record, request.User))));
            app.MapApi("POST", config.UpdateCustomerFileStatus, true, store, request => ForProUser(store, request,
                () => WithRecord(data, request, 0, PromotionType.DISCOUNT_DEBT, record => AcceptTerms(data, record, request))));
            app.MapApi("POST", config.ConfirmReveiceFile, true, store, request => ForProUser(store, request,
                () => WithRecord(data, request, 0, PromotionType.DISCOUNT_DEBT, record => ConfirmReceived(record, request.User))));
            app.MapApi("GET", config.GetDeptDiscountTaCs, true, store, request => ForProUser(store, request, () => ApiRoute.Json(data.Terms.Last())));
        }

        /// <summary>
        /// 403 for a user who is not a pro customer; otherwise the answer, under the store's lock
        /// </summary>
        private static IResult ForProUser(Store store, ApiRequest request, Func<IResult> answer)
        {
            if (request.User.User.ProUserId == Guid.Empty)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            lock (store.Lock)
            {
                return answer();
            }
        }

        /// <summary>
        /// 400 for a malformed id, 404 when the user has no such item (of that type, where one is given)
        /// </summary>
        private static IResult WithRecord(PromotionsData data, ApiRequest request, int idArg, PromotionType? type, Func<PromotionRecord, IResult> answer)
        {
            if (!Guid.TryParse(request.Args[idArg], out var id))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var record = data.VisibleTo(request.User).FirstOrDefault(x => x.Promotion.Id == id && (type == null || x.Promotion.PromotionType == type));
            return record == null ? Results.StatusCode(StatusCodes.Status404NotFound) : answer(record);
        }

        /// <summary>
        /// The newest first, from index "from", at most "count"; 400 for malformed or negative numbers
        /// </summary>
        private static IResult ByRange(PromotionsData data, ApiRequest request)
        {
            if (!int.TryParse(request.Args[0], out var from) || !int.TryParse(request.Args[1], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            return ApiRoute.Json(data.VisibleTo(request.User).OrderByDescending(x => x.Promotion.CreatedTime)
                .Skip(from).Take(count).Select(x => x.DtoFor(request.User)).ToList());
        }

        private static IResult MarkRead(PromotionRecord record, Account user)
        {
            if (!record.ReadBy.Contains(user.User.Id))
            {
                record.ReadBy.Add(user.User.Id);
            }

            return Results.Ok();
        }

        /// <summary>
        /// Accepts the terms for the file; 400 unless they are the latest terms
        /// </summary>
        private static IResult AcceptTerms(PromotionsData data, PromotionRecord record, ApiRequest request)
        {
            if (!Guid.TryParse(request.Args[1], out var termId) || termId != data.Terms.Last().Id)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            record.AcceptedTerms[request.User.User.Id] = termId;
            return Results.Ok();
        }

        /// <summary>
        /// Confirms the file was received; 400 when the file asks no confirmation or its terms are not accepted yet
        /// </summary>
        private static IResult ConfirmReceived(PromotionRecord record, Account user)
        {
            if (!record.Promotion.RequestConfirm || !record.AcceptedTerms.ContainsKey(user.User.Id))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            record.ConfirmedBy[user.User.Id] = user.User.FullName;
            return Results.Ok();
        }
    }

    /// <summary>
    /// Seed/Promotions.json: the discount-debt terms (the last is the latest) and the business-info items
    /// </summary>
    public class PromotionsData
    {
        public List<DiscountDeptTaCs> Terms { get; set; }

        public List<PromotionRecord> Promotions { get; set; }

        /// <summary>
        /// Items of the user's country sent to all pro customers or to the user
        /// </summary>
        public IEnumerable<PromotionRecord> VisibleTo(Account user)
            => Promotions.Where(x => x.Country == user.User.Country.ToString() && (!x.UserIds.Any() || x.UserIds.Contains(user.User.Id)));
    }

    /// <summary>
    /// A business-info item as the server keeps it: the item, who it is for and what each of them did with it
    /// </summary>
    public class PromotionRecord
    {
        public Promotion Promotion { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// The users it was sent to (none: every pro customer of the country)
        /// </summary>
        public List<Guid> UserIds { get; set; } = new List<Guid>();

        public List<Guid> ReadBy { get; set; } = new List<Guid>();

        /// <summary>
        /// User id to the id of the terms they accepted for this file
        /// </summary>
        public Dictionary<Guid, Guid> AcceptedTerms { get; set; } = new Dictionary<Guid, Guid>();

        /// <summary>
        /// User id to the name of who confirmed the file was received
        /// </summary>
        public Dictionary<Guid, string> ConfirmedBy { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// A copy of the item as the user sees it: read, terms accepted, receipt confirmed
        /// </summary>
        public Promotion DtoFor(Account user)
        {
            var dto = JsonConvert.DeserializeObject<Promotion>(JsonConvert.SerializeObject(Promotion));
            var userId = user.User.Id;
            dto.IsRead = ReadBy.Contains(userId);
            dto.IsTermsAccepted = AcceptedTerms.TryGetValue(userId, out var termId);
            dto.TermIdAccepted = dto.IsTermsAccepted ? termId : (Guid?)null;
            dto.ConfirmStatus = ConfirmedBy.ContainsKey(userId) ? ConfirmStatus.Confirmed : ConfirmStatus.NotConfirmed;
            dto.ConfirmBy = ConfirmedBy.TryGetValue(userId, out var name) ? name : null;
            return dto;
        }
    }
}
