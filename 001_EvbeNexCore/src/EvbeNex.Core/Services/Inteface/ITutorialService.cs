/*
 * Async contract for guidance topics and guidance items: listing topics, paging items by topic or
 * tag with from and count, lookup by id, filtering, favorites and a view counter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ITutorialService
    {
        Task<List<GuidanceTopic>> GetAll();
        Task<List<Guidance>> GetByTopic(Guid topicId, int from, int count);
        Task<Guidance> GetById(Guid id);
        Task<List<Guidance>> Filter(GuidanceFilter filter);
        /// <summary>
        /// Unlike the other members, adding and removing a favorite are synchronous and return a
        /// bool instead of a Task.
        /// </summary>
        bool AddFavorite(Guid guidanceId);
        bool RemoveFavorite(Guid guidanceId);
        Task<int> CountFavorite();
        Task<List<Guidance>> GetTutorialsByTag(string tag, int from, int count);
        Task<List<Guidance>> GetAllFavorite();
        /// <summary>
        /// Returns a bare Task, so callers can await completion but receive no value back.
        /// </summary>
        Task AddViewNo(Guid guideId);
        Task<Topic> GetTopicById(Guid id);
    }
}
