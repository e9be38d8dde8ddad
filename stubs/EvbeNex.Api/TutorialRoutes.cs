// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Core.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// TutorialApiConfig: the knowledge base's topics and public tutorials, by topic, tag and filter; each user's favourites; view counts
    /// </summary>
    public static class TutorialRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var config = new TutorialApiConfig();
            var data = Store.LoadSeed<TutorialData>("Tutorials");

            app.MapApi("GET", config.GetAll, false, store, request => Locked(store, () => ApiRoute.Json(data.Topics.Select(x => new GuidanceTopic { Id = x.Id, Name = x.Name, Type = x.Type }).ToList())));
            app.MapApi("GET", config.GetTopicById, false, store, request => Locked(store, () =>
            {
                var topic = data.Topics.FirstOrDefault(x => x.Id.ToString() == request.Args[0]);
                return topic == null ? Results.StatusCode(StatusCodes.Status404NotFound) : ApiRoute.Json(new Topic { Id = topic.Id, Name = topic.Name, Type = topic.Type });
            }));
            app.MapApi("GET", config.GetByTopic, false, store, request => Locked(store, () => data.Topics.Any(x => x.Id.ToString() == request.Args[0])
                ? Page(data, request, 1, x => x.TopicId.ToString() == request.Args[0])
                : Results.StatusCode(StatusCodes.Status404NotFound)));
            app.MapApi("GET", config.GetByTag, false, store, request => Locked(store, () => string.IsNullOrWhiteSpace(request.Args[0])
                ? Results.StatusCode(StatusCodes.Status400BadRequest)
                : Page(data, request, 1, x => TagsOf(x).Contains(request.Args[0].Trim(), StringComparer.CurrentCultureIgnoreCase))));
            app.MapApi("GET", config.GetById, false, store, request => Locked(store, () =>
            {
                var tutorial = Public(data).FirstOrDefault(x => x.Id.ToString() == request.Args[0]);
                return tutorial == null ? Results.StatusCode(StatusCodes.Status404NotFound) : ApiRoute.Json(As(data, request.User, tutorial));
            }));
            app.MapApi("POST", config.Filter, false, store, request => Locked(store, () => Filter(data, request.User, request.Body<GuidanceFilter>())));
            app.MapApi("POST", config.AddFavorite, true, store, request => Locked(store, () => SetFavorite(data, request.User, request.Args[0], true)));
            app.MapApi("POST", config.RemoveFavorite, true, store, request => Locked(store, () => SetFavorite(data, request.User, request.Args[0], false)));
            app.MapApi("GET", config.CountFavorite, true, store, request => Locked(store, () => ApiRoute.Json(FavouritesOf(data, request.User).Count(x => Public(data).Any(t => t.Id == x)))));
            app.MapApi("GET", config.GetAllFavorite, true, store, request => Locked(store, () => ApiRoute.Json(Newest(Public(data).Where(x => FavouritesOf(data, request.User).Contains(x.Id))).Select(x => As(data, request.User, x)).ToList())));
            app.MapApi("POST", config.AddViewNo, false, store, request => Locked(store, () =>
            {
                var tutorial = Public(data).FirstOrDefault(x => x.Id.ToString() == request.Args[0]);
                if (tutorial == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                tutorial.ViewedNo++;
                return Results.Ok();
            }));
        }

        private static IResult Locked(Store store, Func<IResult> handler)
        {
            lock (store.Lock)
            {
                return handler();
            }
        }

        private static IEnumerable<Guidance> Public(TutorialData data) => data.Tutorials.Where(x => x.IsPublic);

        private static IEnumerable<Guidance> Newest(IEnumerable<Guidance> tutorials) => tutorials.OrderByDescending(x => x.UpdatedTime);

        private static IEnumerable<string> TagsOf(Guidance tutorial) => (tutorial.Tag ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        private static HashSet<Guid> FavouritesOf(TutorialData data, Account user)
        {
            if (user == null)
            {
                return new HashSet<Guid>();
            }

            if (!data.Favourites.TryGetValue(user.User.Id, out var favourites))
            {
                data.Favourites[user.User.Id] = favourites = new HashSet<Guid>();
            }

            return favourites;
        }

        /// <summary>
        /// A copy of the tutorial as the user sees it (IsFavourited is the user's own)
        /// </summary>
        private static Guidance As(TutorialData data, Account user, Guidance tutorial)
        {
            var copy = JsonConvert.DeserializeObject<Guidance>(JsonConvert.SerializeObject(tutorial));
            copy.IsFavourited = FavouritesOf(data, user).Contains(tutorial.Id);
            return copy;
        }

        /// <summary>
        /// The public tutorials that match, newest first, from the url's {from} ({start}) and {count} ({start + 1})
        /// </summary>
        private static IResult Page(TutorialData data, ApiRequest request, int start, Func<Guidance, bool> match)
        {
            if (!int.TryParse(request.Args[start], out var from) || !int.TryParse(request.Args[start + 1], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            return ApiRoute.Json(Newest(Public(data).Where(match)).Skip(from).Take(count).Select(x => As(data, request.User, x)).ToList());
        }

        /// <summary>
        /// By part of the title (any case), topic (none: all), the user's favourites only, and the last days updated
        /// </summary>
        private static IResult Filter(TutorialData data, Account user, GuidanceFilter filter)
        {
            if (filter == null)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var days = new Dictionary<FilterTime, int> { [FilterTime.Filter7Days] = 7, [FilterTime.Filter30Days] = 30, [FilterTime.Filter60Days] = 60, [FilterTime.Filter90Days] = 90 };
            var favourites = FavouritesOf(data, user);
            var tutorials = Public(data)
                .Where(x => string.IsNullOrEmpty(filter.Title) || x.Title.Contains(filter.Title.Trim(), StringComparison.CurrentCultureIgnoreCase))
                .Where(x => filter.TopicId == Guid.Empty || x.TopicId == filter.TopicId)
                .Where(x => !filter.OnlyFavourited || favourites.Contains(x.Id))
                .Where(x => filter.Period == FilterTime.All || x.UpdatedTime >= DateTime.Now.AddDays(-days[filter.Period]));
            return ApiRoute.Json(Newest(tutorials).Select(x => As(data, user, x)).ToList());
        }

        private static IResult SetFavorite(TutorialData data, Account user, string id, bool isFavourite)
        {
            var tutorial = Public(data).FirstOrDefault(x => x.Id.ToString() == id);
            if (tutorial == null)
            {
                return Results.StatusCode(StatusCodes.Status404NotFound);
            }

            if (isFavourite)
            {
                FavouritesOf(data, user).Add(tutorial.Id);
            }
            else
            {
                FavouritesOf(data, user).Remove(tutorial.Id);
            }

            return Results.Ok();
        }
    }

    /// <summary>
    /// Seed/Tutorials.json: topics, tutorials (with their TopicId and comma-separated tags) and each user's favourites
    /// </summary>
    public class TutorialData
    {
        public List<Topic> Topics { get; set; } = new List<Topic>();

        public List<Guidance> Tutorials { get; set; } = new List<Guidance>();

        public Dictionary<Guid, HashSet<Guid>> Favourites { get; set; } = new Dictionary<Guid, HashSet<Guid>>();
    }
}
