/*
 * A message taken from the queue and sent, kept until the page reports it sent so that the agent
 * and message ids can be published with it.
 */
namespace Obsalin
{
    public class ListRabbit
    {
        public string IdTo { get; set; }
        public string IdFrom { get; set; }
        public string IdAgent { get; set; }
        public long IdPesan { get; set; }
        public string Pesan { get; set; }
        public bool dariCRM { get; set; }
    }
}
