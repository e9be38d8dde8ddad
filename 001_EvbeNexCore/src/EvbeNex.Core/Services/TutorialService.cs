/*
 * Reads tutorial guidance from the web API: all topics, one topic, and guidance by topic, id, tag
 * or posted filter, along with favorites; it also adds and removes favorites and records views.
 * Every request is built from the one TutorialApiConfig created in the constructor, sent through
 * the inherited ApiHelper, and read only when PreHandleResponse and result.Success both pass. On
 * failure, GetAll and GetByTopic return empty lists, the other list and single-item lookups return
 * null, and CountFavorite returns 0. AddFavorite and RemoveFavorite are synchronous and block
 * until their request finishes.
 */
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System;
using System.Text;
using System.Net.Http;

namespace EvbeNex.Core.Services
{
    public class TutorialService : BaseService, ITutorialService
    {
        private TutorialApiConfig _apiConfig;
        public TutorialService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _apiConfig = new TutorialApiConfig();
        }

        public async Task<List<GuidanceTopic>> GetAll()
        {
            var result = await ApiHelper.Get(_apiConfig.GetAll);
            var guidances = new List<GuidanceTopic>();
            if (PreHandleResponse(result) && result.Success)
            {
                guidances = JsonHelper.Deserialize<List<GuidanceTopic>>(result.RawContent);
            }
            return guidances;
        }

        public async Task<List<Guidance>> GetByTopic(Guid topicId, int from, int count)
        {
            // topicId, from and count fill format arguments 0, 1 and 2 of the template, in that
            // order.
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetByTopic, topicId, from, count));
            var tutorials = new List<Guidance>();
            if (PreHandleResponse(result) && result.Success)
            {
                tutorials = JsonHelper.Deserialize<List<Guidance>>(result.RawContent);

            }
            return tutorials;
        }

        public async Task<Guidance> GetById(Guid id)
        {
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetById, id));

            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<Guidance>(result.RawContent);
            }

            return null;
        }

        public async Task<Topic> GetTopicById(Guid id)
        {
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetTopicById, id));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<Topic>(result.RawContent);
              
            }
            return null;
        }

        public async Task<List<Guidance>> Filter(GuidanceFilter filter)
        {
            var result = await ApiHelper.Post(_apiConfig.Filter, new StringContent(JsonHelper.Serialize(filter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<Guidance>>(result.RawContent);

            }
            return null;
        }

        public bool AddFavorite(Guid guidanceId)
        {
            // Task.Run moves the post onto the thread pool and .Result blocks the caller until it
            // finishes; any error thrown there surfaces wrapped in an AggregateException.
            var result = Task.Run(() => ApiHelper.Post(string.Format(_apiConfig.AddFavorite, guidanceId), null)).Result;
            return PreHandleResponse(result) && result.Success;

        }

        public bool RemoveFavorite(Guid guidanceId)
        {
            var result = Task.Run(() => ApiHelper.Post(string.Format(_apiConfig.RemoveFavorite, guidanceId), null)).Result;
            return PreHandleResponse(result) && result.Success;
        }

        public async Task<int> CountFavorite()
        {
            var result = await ApiHelper.Get(_apiConfig.CountFavorite);

            if (PreHandleResponse(result) && result.Success)
            {
                // The body is read as a bare JSON integer, and a failed call also yields 0.
                return JsonHelper.Deserialize<int>(result.RawContent);
            }

            return 0;
        }

        public async Task<List<Guidance>> GetTutorialsByTag(string tag, int from, int count)
        {
            // A null tag is sent as an empty string, and escaping keeps a tag such as "c# basics"
            // from breaking the URL by turning it into "c%23%20basics".
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetByTag, Uri.EscapeDataString(tag ?? string.Empty), from, count));

            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<Guidance>>(result.RawContent);
            }
            return null;
        }

        public async Task<List<Guidance>> GetAllFavorite()
        {
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetAllFavorite));

            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<Guidance>>(result.RawContent);
            }
            return null;
        }

        public async Task AddViewNo(Guid guideId)
        {
            // The response is awaited but not inspected, so this completes the same way whether or
            // not the server recorded the view.
            await ApiHelper.Post(string.Format(_apiConfig.AddViewNo, guideId), null);
        }
    }
}
