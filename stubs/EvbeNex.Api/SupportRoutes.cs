// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Core.Enums;
using EvbeNex.Core.InputArgumentModels;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// SupportApiConfig: customers' questions (with images), the supporters' queue of their country, taking on, answering, rating
    /// </summary>
    public static class SupportRoutes
    {
        private const string ImageFolder = "uploads/support/";

        public static void Map(WebApplication app, Store store)
        {
            var config = new SupportApiConfig();
            var data = Store.LoadSeed<SupportData>("Support");
            var provinces = Store.LoadSeed<Dictionary<Country, List<Location>>>("Provinces");

            app.MapApi("POST", config.PostSupportRequest, true, store, request => Post(store, data, provinces, request.User, request.Body<SupportRequest>()));
            app.MapApi("POST", config.PostSupportRequestImages, true, store, request => PostImages(store, data, request.User, request.Body<SupportRequestImage>()));
            app.MapApi("GET", config.GetSupportsByCustomer, true, store, request => Page(store, request, data.Questions.Where(x => x.CustomerId == request.User.User.Id)));
            app.MapApi("GET", config.GetSupportsBySupporter, true, store, request => IsSupporter(request.User) ? Page(store, request, QueueOf(store, data, request.User)) : Results.StatusCode(StatusCodes.Status403Forbidden));
            app.MapApi("GET", config.GetSupportsByRange, true, store, request => IsSupporter(request.User) ? Page(store, request, QueueOf(store, data, request.User)) : Results.StatusCode(StatusCodes.Status403Forbidden));
            app.MapApi("GET", config.GetSupportById, true, store, request => GetById(store, data, request.User, request.Args[0]));
            app.MapApi("GET", config.CountSupportsBySupportStatus, true, store, request => Count(store, data, request.User));
            app.MapApi("POST", config.GetFilteredSupports, true, store, request => Filter(store, data, request.User, request.Body<SupportRequestFilter>()));
            app.MapApi("POST", config.UpdateQuestionStatus, true, store, request => UpdateStatus(store, data, request.User, request.Args));
            app.MapApi("POST", config.UpdateQuestionRating, true, store, request => UpdateRating(store, data, request.User, request.Args));
            app.MapGet("/" + ImageFolder + "{name}", (string name) => data.Images.TryGetValue(name, out var bytes) ? Results.Bytes(bytes, "image/jpeg") : Results.NotFound());
        }

        private static bool IsSupporter(Account user) => user.User.Role == UserRole.SubAdmin;

        /// <summary>
        /// A supporter's queue: the questions of the customers of the supporter's country, newest first
        /// </summary>
        private static IEnumerable<SupportRequest> QueueOf(Store store, SupportData data, Account supporter)
        {
            var customers = store.Users.Where(x => x.User.Country == supporter.User.Country).Select(x => x.User.Id).ToHashSet();
            return data.Questions.Where(x => customers.Contains(x.CustomerId));
        }

        private static IResult Page(Store store, ApiRequest request, IEnumerable<SupportRequest> questions)
        {
            if (!int.TryParse(request.Args[0], out var from) || !int.TryParse(request.Args[1], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                return ApiRoute.Json(questions.OrderByDescending(x => x.CreatedTime).Skip(from).Take(count).ToList());
            }
        }

        /// <summary>
        /// A new question of the user, with the region of its LocationId: 400 without content; the answer is the stored question (its id for the images)
        /// </summary>
        private static IResult Post(Store store, SupportData data, Dictionary<Country, List<Location>> provinces, Account user, SupportRequest question)
        {
            if (question == null || string.IsNullOrWhiteSpace(question.Content))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                question.Id = Guid.NewGuid();
                question.CustomerId = user.User.Id;
                question.Location = question.LocationId.HasValue ? ProvinceRoutes.Find(provinces, question.LocationId.Value) : null;
                question.Status = SupportStatus.New;
                question.CreatedTime = DateTime.Now;
                question.AnswerContent = null;
                question.Rating = 0;
                question.RequestAttachments = new List<RequestAttachment>();
                data.Questions.Add(question);
                return ApiRoute.Json(question);
            }
        }

        /// <summary>
        /// The images (base64) of the user's own question, at most 3 a question
        /// </summary>
        private static IResult PostImages(Store store, SupportData data, Account user, SupportRequestImage images)
        {
            lock (store.Lock)
            {
                var question = data.Questions.FirstOrDefault(x => x.Id == images?.SupportRequestId && x.CustomerId == user.User.Id);
                if (question == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                if (images.Attachments == null || images.Attachments.Count + question.RequestAttachments.Count > 3)
                {
                    return Results.StatusCode(StatusCodes.Status400BadRequest);
                }

                var decoded = new List<byte[]>();
                foreach (var image in images.Attachments)
                {
                    var bytes = new byte[image.Length];
                    if (!Convert.TryFromBase64String(image, bytes, out var length) || length == 0)
                    {
                        return Results.StatusCode(StatusCodes.Status400BadRequest);
                    }

                    decoded.Add(bytes.Take(length).ToArray());
                }

                foreach (var bytes in decoded)
                {
                    var name = $"{question.Id:N}-{question.RequestAttachments.Count + 1}.jpg";
                    data.Images[name] = bytes;
                    question.RequestAttachments.Add(new RequestAttachment { Id = Guid.NewGuid(), Path = ImageFolder + name });
                }

                return Results.Ok();
            }
        }

        /// <summary>
        /// A question the user may see: one's own, or one of a supporter's queue
        /// </summary>
        private static SupportRequest Visible(Store store, SupportData data, Account user, string id)
        {
            var question = data.Questions.FirstOrDefault(x => x.Id.ToString() == id);
            return question == null || question.CustomerId == user.User.Id || (IsSupporter(user) && QueueOf(store, data, user).Contains(question)) ? question : null;
        }

        private static IResult GetById(Store store, SupportData data, Account user, string id)
        {
            lock (store.Lock)
            {
                var question = Visible(store, data, user, id);
                return question == null ? Results.StatusCode(StatusCodes.Status404NotFound) : ApiRoute.Json(question);
            }
        }

        private static IResult Count(Store store, SupportData data, Account user)
        {
            if (!IsSupporter(user))
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            lock (store.Lock)
            {
                var queue = QueueOf(store, data, user).ToList();
                return ApiRoute.Json(Enum.GetValues<SupportStatus>().Select(status => new SupportRequestCountByStatus { Status = status, Count = queue.Count(x => x.Status == status) }).ToList());
            }
        }

        /// <summary>
        /// The supporter's queue by content (part of it, any case), status, age in days and the customer's rating
        /// </summary>
        private static IResult Filter(Store store, SupportData data, Account user, SupportRequestFilter filter)
        {
            if (!IsSupporter(user))
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            filter = filter ?? new SupportRequestFilter();
            var days = new Dictionary<FilterTime, int> { [FilterTime.Filter7Days] = 7, [FilterTime.Filter30Days] = 30, [FilterTime.Filter60Days] = 60, [FilterTime.Filter90Days] = 90 };
            lock (store.Lock)
            {
                var questions = QueueOf(store, data, user)
                    .Where(x => string.IsNullOrEmpty(filter.Content) || (x.Content ?? "").Contains(filter.Content, StringComparison.CurrentCultureIgnoreCase))
                    .Where(x => filter.StatusFilter == FilterStatus.All || (int)x.Status == (int)filter.StatusFilter - 1)
                    .Where(x => filter.TimeFilter == FilterTime.All || x.CreatedTime >= DateTime.Now.AddDays(-days[filter.TimeFilter]))
                    .Where(x => filter.VoteFilter switch
                    {
                        FilterVote.FilterVoteNone => x.Rating == 0,
                        FilterVote.FilterVote12 => x.Rating >= 1 && x.Rating <= 2,
                        FilterVote.FilterVote34 => x.Rating >= 3 && x.Rating <= 4,
                        FilterVote.FilterVote5 => x.Rating == 5,
                        _ => true
                    });
                return ApiRoute.Json(questions.OrderByDescending(x => x.CreatedTime).ToList());
            }
        }

        /// <summary>
        /// A supporter takes a new question on (Received), or answers a received one (Answered, with the answer's text)
        /// </summary>
        private static IResult UpdateStatus(Store store, SupportData data, Account user, string[] args)
        {
            if (!IsSupporter(user))
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            lock (store.Lock)
            {
                var question = Visible(store, data, user, args[0]);
                if (question == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                var status = int.TryParse(args[1], out var value) ? (SupportStatus)value : SupportStatus.New;
                if (status == SupportStatus.Received && question.Status == SupportStatus.New)
                {
                    question.ReceivedTime = DateTime.Now;
                }
                else if (status == SupportStatus.Answered && question.Status == SupportStatus.Received && !string.IsNullOrWhiteSpace(args[2]))
                {
                    question.AnsweredTime = DateTime.Now;
                    question.AnswerContent = args[2];
                }
                else
                {
                    return Results.StatusCode(StatusCodes.Status400BadRequest);
                }

                question.Status = status;
                return Results.Ok();
            }
        }

        /// <summary>
        /// The asker rates the answer of an answered question, 1 to 5 stars
        /// </summary>
        private static IResult UpdateRating(Store store, SupportData data, Account user, string[] args)
        {
            lock (store.Lock)
            {
                var question = data.Questions.FirstOrDefault(x => x.Id.ToString() == args[0] && x.CustomerId == user.User.Id);
                if (question == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                if (question.Status != SupportStatus.Answered || !int.TryParse(args[1], out var vote) || vote < 1 || vote > 5)
                {
                    return Results.StatusCode(StatusCodes.Status400BadRequest);
                }

                question.Rating = vote;
                return Results.Ok();
            }
        }
    }

    /// <summary>
    /// Seed/Support.json: the questions; the images sent stay in memory
    /// </summary>
    public class SupportData
    {
        public List<SupportRequest> Questions { get; set; } = new List<SupportRequest>();

        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, byte[]> Images { get; } = new Dictionary<string, byte[]>();
    }
}
