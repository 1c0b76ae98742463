using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Client for the Events API.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all the events.
        /// </summary>
        /// <param name="source">The data source to read from (either local or from the server)</param>
        /// <param name="callback">The callback to invoke when loading is complete</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the specified event.
        /// </summary>
        /// <param name="source">The data source to read from (either local or from the server)</param>
        /// <param name="eventId">The ID of the event to fetch</param>
        /// <param name="callback">The callback to invoke when loading is complete</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the given event by the specified number of steps.
        /// </summary>
        /// <param name="eventId">The ID of the event to increment</param>
        /// <param name="stepsToIncrement">The number of steps to increment the event by</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
