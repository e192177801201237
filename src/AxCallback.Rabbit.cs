/*
 * Publishes the page's messages to the CRM over RabbitMQ: a received message as the contact's, a
 * sent one as the account's with the agent and message ids it was queued with.
 */
using System;
using System.Threading.Tasks;

namespace Obsalin
{
    public partial class AxCallback
    {
        public Task RabbitContact(Message message, Account account)
        {
            throw new NotImplementedException();
        }

        public Task RabbitAccount(Message message, Account account, string idAgent, long idPesan, bool dariCRM)
        {
            throw new NotImplementedException();
        }
    }
}
