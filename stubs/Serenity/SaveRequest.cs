/*
 * Stand-in for Serenity.Services (the Serenity platform's service request types), which the
 * program uses only to shape the CRM server's save requests; the server reads them as JSON.
 * Holds SaveRequest<T>, the body of a save: the Entity to insert or update.
 */
namespace Serenity.Services
{
    public class SaveRequest<TEntity>
    {
        /// <summary>
        /// The row to save; serialised as "Entity".
        /// </summary>
        public TEntity Entity { get; set; }
    }
}
