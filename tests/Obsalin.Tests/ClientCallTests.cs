/*
 * The client calls of the account window after READY, each through its page script on the WhatsApp
 * Web stand-in's seeded account (stubs/server/data/wa.json): chats, groups, contacts, messages,
 * the account, labels, their failure paths, and the first phase of an incoming message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// Every test reaches ready through BrowserTests, makes client calls that run as page scripts,
    /// and checks the results against the seeded account or against the page's Store read back
    /// through Page.
    /// </summary>
    public class ClientCallTests
    {
        private const string Me = "6281200000001@c.us", Budi = "6281234567890@c.us", Siti = "6281298765432@c.us";
        private const string Toko = "6281311112222@c.us", Spam = "6281355556666@c.us", Andi = "6281377778888@c.us";
        private const string Joko = "6281399990000@c.us", Nobody = "6289999999999@c.us";
        private const string Team = "120363000000000001@g.us", Umkm = "120363000000000002@g.us";

        /// <summary>Remembers the group events AxCallback hands to Emit.</summary>
        private class Watched : FrmWhatsApp
        {
            /// <summary>
            /// The tests poll this list inside Pump until the expected notification arrives.
            /// </summary>
            public readonly List<GroupNotification> Notifications = new List<GroupNotification>();

            public Watched(Account account) : base(account, new FrmMain()) { }

            /// <summary>
            /// It records the event first and then calls base.Emit, so the window still logs and
            /// handles every event; only GroupNotification data is kept.
            /// </summary>
            public override void Emit(Events ev, string Message = "", object Data = null, string Source = "", string Category = "Event", bool AddToLog = true)
            {
                if (Data is GroupNotification notification) Notifications.Add(notification);
                base.Emit(ev, Message, Data, Source, Category, AddToLog);
            }
        }

        /// <summary>
        /// make lets a test build a subclass such as Watched; otherwise this is the same start,
        /// scan and ready wait as BrowserTests.
        /// </summary>
        internal static FrmWhatsApp Ready(Func<Account, FrmWhatsApp> make = null)
        {
            var frm = BrowserTests.Start(out _, null, make);
            BrowserTests.Scan(frm);
            BrowserTests.WaitReady(frm);
            return frm;
        }

        /// <summary>
        /// Short forms of Dialogs.Await, used for every client call so that a test reads as a chain
        /// of calls.
        /// </summary>
        private static T Run<T>(Task<T> task) => Dialogs.Await(task);

        private static void Run(Task task) => Dialogs.Await(task);

        /// <summary>Reads a value of the page's account.</summary>
        internal static JToken Page(FrmWhatsApp frm, string expression) => Dialogs.Await(frm.Driver.EvaluateExpressionAsync(expression));

        /// <summary>
        /// Only Error-category entries count and the text is a substring match, so a prefix such as
        /// "getState : " matches any error message that follows it.
        /// </summary>
        private static bool Failed(FrmWhatsApp frm, string text) => frm.DataLog.ToList().Any(l => l.Category == "Error" && l.Message.Contains(text));

        /// <summary>
        /// Single throws when the id is missing or appears twice, so each lookup also checks that
        /// exactly one such chat exists.
        /// </summary>
        private static Chat ChatOf(List<Chat> chats, string id) => chats.Single(c => c.id._serialized == id);

        [Fact]
        public void ChatCallsReadAndChangeTheChats()
        {
            var frm = Ready();
            try
            {
                List<Chat> chats = Run(frm.getChats());
                Chat budi = ChatOf(chats, Budi);
                Assert.Equal("Budi Santoso", budi.name);
                Assert.True(budi.pinned);
                Assert.Equal(1, budi.unreadCount);
                Assert.True(ChatOf(chats, Andi).archived);
                // A group id comes back as the GroupChat subclass.
                Assert.IsType<GroupChat>(ChatOf(chats, Team));

                // The archive state is read back through both getChats and getChatById, which
                // shows that the page's Store changed and not only the local object.
                Chat siti = Run(frm.getChatById(Siti));
                Assert.True(Run(siti.archive()));
                Assert.True(ChatOf(Run(frm.getChats()), Siti).archived);
                Assert.True(Run(siti.unarchive()));
                Assert.False(Run(frm.getChatById(Siti)).archived);

                // Three chats at most are pinned.
                Assert.True(Run(siti.pin()));
                // Budi is already pinned in the seed, so Siti and Toko make three; pinning Andi is
                // refused until unpinning Siti frees a place.
                Assert.True(Run(frm.pinChat(Toko)));
                Assert.False(Run(frm.pinChat(Andi)));
                Assert.True(Run(siti.unpin()));
                Assert.True(Run(frm.pinChat(Andi)));

                // The expected expiry is until in whole Unix seconds; DateTimeOffset over a UTC
                // DateTime has offset zero, so ToUnixTimeSeconds drops only the fraction of a
                // second.
                DateTime until = DateTime.UtcNow.AddDays(1);
                Run(siti.mute(until));
                Chat muted = Run(frm.getChatById(Siti));
                Assert.True(muted.isMuted);
                Assert.Equal(new DateTimeOffset(until).ToUnixTimeSeconds(), muted.muteExpiration);
                Run(siti.unmute());
                Assert.False(Run(frm.getChatById(Siti)).isMuted);

                // markUnread sets the count to 1 and sendSeen then brings it back to 0, each read
                // back from the page.
                Run(siti.markUnread());
                Assert.Equal(1, Run(frm.getChatById(Siti)).unreadCount);
                Assert.True(Run(siti.sendSeen()));
                Assert.Equal(0, Run(frm.getChatById(Siti)).unreadCount);

                // Search ignores case: the upper-case query finds the lower-case text, while the
                // same word limited to Siti's chat finds nothing.
                Assert.Contains(Run(frm.searchMessages("KOPI")), m => m.from == Budi && m.body.Contains("stok kopi"));
                Assert.Empty(Run(frm.searchMessages("kopi", new MessageSearchOptions { chatId = Siti })));
                // limit 2 gives the last two of Budi's messages in chat order: the location, then
                // the document.
                List<Message> last = Run(budi.fetchMessages(new MessageSearchOptions { limit = 2 }));
                Assert.Equal(new[] { MessageTypes.LOCATION, MessageTypes.DOCUMENT }, last.Select(m => m.type).ToArray());

                // The typing and recording calls aren't awaited, so the test polls the Store's
                // chatState until it changes; clearState then leaves it null.
                siti.sendStateTyping();
                Dialogs.Pump(() => (string)Page(frm, $"window.Store.Chat.get('{Siti}').chatState") == "typing");
                siti.sendStateRecording();
                Dialogs.Pump(() => (string)Page(frm, $"window.Store.Chat.get('{Siti}').chatState") == "recording");
                Assert.True(Run(siti.clearState()));
                Assert.Equal(JTokenType.Null, Page(frm, $"window.Store.Chat.get('{Siti}').chatState").Type);

                Assert.Equal(new[] { "New customer", "Paid" }, Run(budi.getLabels()).Select(l => l.name));
                Assert.Equal("Budi Santoso", Run(budi.getContact()).name);

                // clearMessages empties the chat but keeps it; delete removes the chat, so
                // getChatById then gives null.
                Assert.True(Run(siti.clearMessages()));
                Assert.Empty(Run(siti.fetchMessages(new MessageSearchOptions())));
                Assert.NotNull(Run(frm.getChatById(Siti)));
                Assert.True(Run(Run(frm.getChatById(Andi)).delete()));
                Assert.Null(Run(frm.getChatById(Andi)));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void GroupCallsKeepToTheAdminRulesAndRaiseGroupEvents()
        {
            // The window is built as Watched so that the group events AxCallback emits are
            // recorded.
            var frm = (Watched)Ready(account => new Watched(account));
            try
            {
                GroupChat team = Run(frm.getGroupChatById(Team));
                Assert.Equal("Tim Penjualan", team.name);
                Assert.Equal(Me, team.owner()._serialized);
                Assert.Equal("Koordinasi penjualan harian", team.description());
                // createdAt turns the seeded Unix seconds into local time.
                Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime, team.createdAt());
                // Participants come in seed order: the first is admin and super admin, the second
                // admin only, the third neither.
                Assert.Equal(new[] { true, true, false }, team.getParticipants().Select(p => p.isAdmin));
                Assert.Equal(new[] { true, false, false }, team.getParticipants().Select(p => p.isSuperAdmin));
                // A user id given to getGroupChatById gives null rather than a plain chat.
                Assert.Null(Run(frm.getGroupChatById(Budi)));

                // createGroup takes contact objects; the new group lists the creator first, then
                // the members in the order given.
                GroupCreateResult created = Run(frm.createGroup("Tim Baru", new List<object> { Run(frm.getContactById(Siti)), Run(frm.getContactById(Joko)) }));
                GroupChat fresh = Run(frm.getGroupChatById((string)created.gid._serialized));
                Assert.Equal("Tim Baru", fresh.name);
                Assert.Equal(new[] { Me, Siti, Joko }, fresh.getParticipants().Select(p => p.id._serialized));

                // The result holds one entry per id; each code is read from its entry: 200 for
                // Andi, 409 for Budi, 404 for Nobody.
                var added = JObject.FromObject(Run(team.addParticipants(new List<string> { Andi, Budi, Nobody })));
                Assert.Equal(new[] { 200, 409, 404 }, new[] { Andi, Budi, Nobody }.Select(id => (int)added[id]["code"]));
                // The first notification is the ADD for Andi: its author is the account itself and
                // its chat is the group.
                Dialogs.Pump(() => frm.Notifications.Count > 0);
                GroupNotification joined = frm.Notifications[0];
                Assert.Equal(GroupNotificationTypes.ADD, joined.type);
                Assert.Equal("Tim Penjualan", Run(joined.getChat()).name);
                Assert.True(Run(joined.getContact()).isMe);
                Assert.Equal(new[] { "Andi" }, Run(joined.getRecipients()).Select(c => c.pushname));
                // reply takes a MessageContent, which goes out as its number, to the group.
                Assert.Equal(Team, Run(joined.reply(MessageContent.Location, null)).to);
                // The join is also logged as group_join.
                Assert.True(BrowserTests.Logged(frm, "group_join"));
                // A change the system makes has no author.
                Page(frm, $"window.Store.SendMessage.addMsg(window.Store.Chat.get('{Team}'), {{ isNewMsg: true, type: 'gp2', subtype: 'picture' }}) && true");
                Dialogs.Pump(() => frm.Notifications.Any(n => n.type == GroupNotificationTypes.PICTURE));
                Assert.Null(frm.Notifications.Single(n => n.type == GroupNotificationTypes.PICTURE).author);
                // A GroupChat built over null data reports createdAt as the Unix epoch in local
                // time.
                Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(0).LocalDateTime, new GroupChat(frm, null).createdAt());

                // Removing Andi gives 200 and removing the account itself gives 406.
                var removed = JObject.FromObject(Run(team.removeParticipants(new List<string> { Andi, Me })));
                Assert.Equal(new[] { 200, 406 }, new[] { Andi, Me }.Select(id => (int)removed[id]["code"]));
                // Promotion and demotion are each read back from a freshly fetched group.
                Run(team.promoteParticipants(new List<string> { Siti }));
                Assert.True(Run(frm.getGroupChatById(Team)).getParticipants().Single(p => p.id._serialized == Siti).isAdmin);
                Run(team.demoteParticipants(new List<string> { Siti }));
                Assert.False(Run(frm.getGroupChatById(Team)).getParticipants().Single(p => p.id._serialized == Siti).isAdmin);

                Assert.True(Run(team.setSubject("Tim Penjualan Jabar")));
                Assert.True(Run(team.setDescription("Target mingguan")));
                Assert.True(Run(team.setMessagesAdminsOnly(true)));
                Assert.True(Run(team.setInfoAdminsOnly(true)));
                GroupChat changed = Run(frm.getGroupChatById(Team));
                Assert.Equal("Tim Penjualan Jabar", changed.name);
                Assert.Equal("Target mingguan", changed.description());
                // After the two admins-only calls, the metadata flags announce and restrict are
                // both on.
                Assert.True(changed.groupMetadata.announce && changed.groupMetadata.restrict);

                // revokeInvite gives a new code; the new code resolves to the group's current
                // subject and the old one to null.
                string code = Run(team.getInviteCode());
                Assert.Equal("TimJual0001AbCdEf", code);
                string revoked = Run(team.revokeInvite());
                Assert.NotEqual(code, revoked);
                Assert.Equal("Tim Penjualan Jabar", (string)((dynamic)Run(frm.getInviteInfo(revoked))).subject);
                Assert.Null(Run(frm.getInviteInfo(code)));

                // In UMKM only admins send and change its info; I am none.
                var umkm = (GroupChat)Run(frm.getChatById(Umkm));
                // In a group where the account isn't admin, calls fail to their defaults: false
                // from setSubject, an empty code with the page's error logged, null from
                // addParticipants.
                Assert.True(umkm.isReadOnly);
                Assert.False(Run(umkm.setSubject("UMKM Bandung")));
                Assert.Equal("", Run(umkm.getInviteCode()));
                Assert.True(Failed(frm, "getInviteCode : Evaluation failed: Error: You are not an admin of " + Umkm));
                Assert.Null(Run(umkm.addParticipants(new List<string> { Andi })));
                // The leave is checked both in the group's participants and through a LEAVE
                // notification for that chat.
                Run(umkm.leave());
                Assert.DoesNotContain(Run(frm.getGroupChatById(Umkm)).getParticipants(), p => p.id._serialized == Me);
                Assert.Contains(frm.Notifications, n => n.type == GroupNotificationTypes.LEAVE && n.chatId == Umkm);

                // A code can be accepted once: the second acceptInvite of the same code returns an
                // empty string.
                Assert.Equal("Arisan RT 05", (string)((dynamic)Run(frm.getInviteInfo("Arisan0004StUvWx"))).subject);
                Assert.Equal("120363000000000004@g.us", Run(frm.acceptInvite("Arisan0004StUvWx")));
                Assert.Equal("", Run(frm.acceptInvite("Arisan0004StUvWx")));
                // The invite message in Andi's chat is accepted from the message itself and gives
                // the joined group's id.
                Message invite = Run(Run(frm.getChatById(Andi)).fetchMessages(new MessageSearchOptions())).Single(m => m.type == MessageTypes.GROUP_INVITE);
                Assert.Equal("120363000000000003@g.us", (string)Run(invite.acceptGroupV4Invite()));
                Assert.Equal("Reseller Kopi", Run(frm.getChatById("120363000000000003@g.us")).name);
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void ContactCallsReadTheContactsAndBlockAndUnblock()
        {
            var frm = Ready();
            try
            {
                List<Contact> contacts = Run(frm.getContacts());
                // IsType checks the exact type, so this contact must come back as BusinessContact;
                // its businessProfile is read through dynamic.
                var toko = Assert.IsType<BusinessContact>(contacts.Single(c => c.id._serialized == Toko));
                Assert.Equal("Toko Maju Jaya", toko.verifiedName);
                Assert.Equal("Grosir sembako murah", (string)((dynamic)toko.businessProfile).description);
                Assert.True(contacts.Single(c => c.id._serialized == Me).isMe);
                Assert.True(contacts.Single(c => c.id._serialized == Spam).isBlocked);

                Contact budi = Run(frm.getContactById(Budi));
                // number is the id without its suffix.
                Assert.Equal("6281234567890", budi.number);
                Assert.True(budi.isMyContact);
                Assert.Null(Run(frm.getContactById(Nobody)));

                // Blocked contacts keep blocking order: the new block comes after the seeded one,
                // and unblocking removes only it.
                Assert.Equal(new[] { Spam }, Run(frm.getBlockedContacts()).Select(c => c.id._serialized));
                Contact andi = Run(frm.getContactById(Andi));
                Assert.True(Run(andi.block()));
                Assert.Equal(new[] { Spam, Andi }, Run(frm.getBlockedContacts()).Select(c => c.id._serialized));
                Assert.True(Run(andi.unblock()));
                Assert.Equal(new[] { Spam }, Run(frm.getBlockedContacts()).Select(c => c.id._serialized));
                // A Contact built locally with an unknown id can't be blocked and gives false.
                Assert.False(Run(new Contact(frm) { id = new IdWa { _serialized = Nobody } }.block()));

                Assert.Equal("Sibuk, chat saja", Run(budi.getAbout()));
                Assert.Equal("https://pps.whatsapp.net/v/t61.24694-24/6281234567890.jpg", Run(budi.getProfilePicUrl()));
                // A contact without a profile picture gives an empty string, not null.
                Assert.Equal("", Run(Run(frm.getContactById(Siti)).getProfilePicUrl()));
                Assert.Equal("+62 812-3456-7890", Run(budi.getFormattedNumber()));
                Assert.Equal("62", Run(budi.getCountryCode()));
                // getCountryCode also takes a formatted number with a plus sign and spaces.
                Assert.Equal("1", Run(frm.getCountryCode("+1 415 555 0100")));
                Assert.Equal(new[] { Team, Umkm }, Run(budi.getCommonGroups()).Select(g => g._serialized));
                Assert.Equal("Budi Santoso", Run(budi.getChat()).name);
                // The account's own contact has no chat.
                Assert.Null(Run(Run(frm.getContactById(Me)).getChat()));

                // Both calls take bare numbers; an unregistered number gives false and null.
                Assert.True(Run(frm.isRegisteredUser("6281234567890")));
                Assert.False(Run(frm.isRegisteredUser("6289999999999")));
                Assert.Equal("6281234567890", (string)Run(frm.getNumberId("6281234567890")));
                Assert.Null(Run(frm.getNumberId("6289999999999")));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void MessageCallsWorkOnTheMessagesOfEachType()
        {
            var frm = Ready();
            try
            {
                Chat budi = Run(frm.getChatById(Budi));
                List<Message> messages = Run(budi.fetchMessages(new MessageSearchOptions()));
                // The indexes follow the seeded order of Budi's chat: 0 question, 1 the answer
                // quoting it, 2 image, 3 location, 4 document.
                Message question = messages[0], answer = messages[1], image = messages[2], document = messages[4];

                Assert.Equal(question.body, Run(question.reload()).body);
                Assert.True(answer.hasQuotedMsg);
                Assert.Equal(question.body, Run(answer.getQuotedMessage()).body);
                Assert.Null(Run(question.getQuotedMessage()));
                Assert.Equal(Budi, Run(question.getChat()).id._serialized);
                Assert.Equal("Budi Santoso", Run(question.getContact()).name);

                Assert.True(image.hasMedia);
                Assert.Equal("Bukti transfer", image.body);
                // downloadMedia gives base64 data with its mime type and file name; a text message
                // gives null.
                MessageMedia media = Run(image.downloadMedia());
                Assert.Equal("image/png", media.mimetype);
                Assert.Equal("transfer.png", media.filename);
                Assert.Equal(0x89, Convert.FromBase64String(media.data)[0]);
                Assert.Null(Run(question.downloadMedia()));
                Assert.Equal(-6.9147, messages[3].location.latitude);

                // A long message id marks an Android sender; both notification kinds keep their own type.
                Page(frm, $"[{{ type: 'notification' }}, {{ type: 'notification_template' }}, {{ id: '3A5F0C9E27B14D8A6E3F1B2C7D9A0E4F', body: 'Dari Android' }}]" +
                    $".every((props) => window.Store.SendMessage.addMsg(window.Store.Chat.get('{Budi}'), props))");
                // limit 3 reads back the three messages just added, in the order they were added.
                List<Message> added = Run(budi.fetchMessages(new MessageSearchOptions { limit = 3 }));
                Assert.Equal(new[] { MessageTypes.NOTIFICATION, MessageTypes.NOTIFICATION_TEMPLATE, MessageTypes.TEXT }, added.Select(m => m.type).ToArray());
                // The seeded question reports deviceType "lainnya" and the added long-id message
                // "android".
                Assert.Equal(new[] { "lainnya", "android" }, new[] { question, added[2] }.Select(m => m.deviceType));

                // forward takes either an id or a Chat; both copies are marked forwarded and from
                // me, and the image copy still downloads.
                Run(image.forward(Siti));
                Run(messages[3].forward(Run(frm.getChatById(Siti))));
                List<Message> forwarded = Run(Run(frm.getChatById(Siti)).fetchMessages(new MessageSearchOptions { limit = 2 }));
                Assert.All(forwarded, m => Assert.True(m.isForwarded && m.fromMe));
                Assert.Equal(new[] { MessageTypes.IMAGE, MessageTypes.LOCATION }, forwarded.Select(m => m.type).ToArray());
                Assert.Equal("image/png", Run(forwarded[0].downloadMedia()).mimetype);

                // Star and unstar are each read back through reload.
                Run(image.star());
                Assert.True(Run(image.reload()).isStarred);
                Run(image.unstar());
                Assert.False(Run(image.reload()).isStarred);
                Run(question.react("👍"));
                // The reaction is checked in the page's Store, not through a client call.
                Assert.Equal("👍", (string)Page(frm, $"window.Store.Msg.get('{question.id._serialized}').reactions[0].reaction"));

                // The read list holds JObjects read by id; readRemaining is 0 for the answer, the
                // document has one delivery and 1 still to read, and the question gives null.
                MessageInfo info = Run(answer.getInfo());
                Assert.Equal(new[] { Budi }, info.read.Select(r => (string)((JObject)r)["id"]["_serialized"]));
                Assert.Equal(0, info.readRemaining);
                info = Run(document.getInfo());
                Assert.Single(info.delivery);
                Assert.Equal(1, info.readRemaining);
                Assert.Null(Run(question.getInfo()));

                // A reply with empty text options and null quotes the question, which
                // getQuotedMessage reads back.
                Message reply = Run(question.reply("Siap, dikirim hari ini", "", null));
                Assert.True(reply.hasQuotedMsg);
                Assert.Equal(question.body, Run(reply.getQuotedMessage()).body);

                // delete(true) leaves a REVOKED message in place; delete(false) removes it, so
                // reload gives null.
                Run(answer.delete(true));
                Assert.Equal(MessageTypes.REVOKED, Run(answer.reload()).type);
                Run(question.delete(false));
                Assert.Null(Run(question.reload()));

                List<Message> toko = Run(Run(frm.getChatById(Toko)).fetchMessages(new MessageSearchOptions()));
                Order order = Run(toko.Single(m => m.type == MessageTypes.ORDER).getOrder());
                Assert.Equal("195000", order.total);
                Assert.Equal(new[] { "Kopi Arabika 250g", "Teh Melati 100g" }, order.products.Select(p => (string)p.name));
                Payment payment = Run(toko.Single(m => m.type == MessageTypes.PAYMENT).getPayment());
                Assert.Equal(170000000, payment.paymentAmount1000);
                Assert.Equal("Pembayaran INV-001", payment.paymentNote);
                Message product = toko.Single(m => m.type == MessageTypes.PRODUCT);
                Assert.Equal("image/png", Run(product.downloadMediaProduct()).mimetype);
                // A Product built over an empty JObject still finds product 7001 by id; an unknown
                // id gives null.
                Assert.Equal("Kopi Arabika 250g", Run(new Product(frm, new JObject()).getData("7001")).name);
                Assert.Null(Run(new Product(frm, new JObject()).getData("9999")));

                // The last message of the Team group mentions one contact and was written by
                // another.
                Message target = Run(Run(frm.getChatById(Team)).fetchMessages(new MessageSearchOptions())).Last();
                Assert.Equal(new[] { "Budi Santoso" }, Run(target.getMentions()).Select(c => c.name));
                Assert.Equal("Siti Rahma", Run(target.getContact()).name);
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void AccountCallsActOnTheAccountAndLogoutUnlinksIt()
        {
            var frm = Ready();
            try
            {
                Assert.Equal(WAState.CONNECTED, Run(frm.getState()));
                // setStatus and the presence calls aren't awaited, so their effect is polled for.
                frm.setStatus("Libur sampai Senin");
                Dialogs.Pump(() => Run(Run(frm.getContactById(Me)).getAbout()) == "Libur sampai Senin");
                Assert.True(Run(frm.setDisplayName("Obsalin Support")));
                // A blank display name is refused and the previous name stays.
                Assert.False(Run(frm.setDisplayName(" ")));
                Assert.Equal("Obsalin Support", Run(frm.getContactById(Me)).pushname);
                frm.sendPresenceUnavailable();
                Dialogs.Pump(() => (string)Page(frm, "window.Store.Conn.presence") == "unavailable");
                frm.sendPresenceAvailable();
                Dialogs.Pump(() => (string)Page(frm, "window.Store.Conn.presence") == "available");
                Assert.Equal("2.3000.1017054665", Run(frm.getWWebVersion()));
                BatteryInfo battery = Run(frm.Info.getBatteryStatus());
                Assert.Equal(87, battery.battery);
                Assert.True(battery.plugged);

                Assert.False((bool)((JObject)Run(frm.getFeatures()))["STATUS_REACTIONS"]);
                Run(frm.enableFeatures(new[] { "STATUS_REACTIONS" }));
                Assert.Equal("true", Run(frm.checkFeatureStatus("STATUS_REACTIONS")));
                Run(frm.disableFeatures(new[] { "STATUS_REACTIONS", "COMMUNITIES" }));
                Assert.Equal("false", Run(frm.checkFeatureStatus("COMMUNITIES")));
                // Enabling a list that holds an unknown name fails as a whole: COMMUNITIES stays
                // false after the error for TELEPORT.
                Run(frm.enableFeatures(new[] { "COMMUNITIES", "TELEPORT" }));
                Assert.True(Failed(frm, "enableFeatures : Evaluation failed: Error: Unknown feature: TELEPORT"));
                Assert.Equal("false", Run(frm.checkFeatureStatus("COMMUNITIES")));

                string message = Run(Run(frm.getChatById(Budi)).fetchMessages(new MessageSearchOptions { limit = 1 }))[0].id._serialized;
                // Store.Cmd records the open chat, drawer and message; JSON.stringify gives text
                // compared as a whole, so key order matters.
                Func<string> drawer = () => Page(frm, "JSON.stringify(window.Store.Cmd)").ToString();
                Run(frm.openChatWindow(Siti));
                Assert.Equal($"{{\"chat\":\"{Siti}\",\"drawer\":null,\"msg\":null}}", drawer());
                Run(frm.openChatDrawer(Team));
                Assert.Equal($"{{\"chat\":\"{Team}\",\"drawer\":\"chat-info\",\"msg\":null}}", drawer());
                Run(frm.openChatSearch(Budi));
                Assert.Equal($"{{\"chat\":\"{Budi}\",\"drawer\":\"search\",\"msg\":null}}", drawer());
                // closeRightDrawer clears only the drawer; openChatWindowAt then opens the
                // message's chat with msg set.
                Run(frm.closeRightDrawer());
                Run(frm.openChatWindowAt(message));
                Assert.Equal($"{{\"chat\":\"{Budi}\",\"drawer\":null,\"msg\":\"{message}\"}}", drawer());
                Run(frm.openMessageDrawer(message));
                Assert.Contains("\"drawer\":\"message-info\"", drawer());
                Run(frm.closeRightDrawer());
                Assert.Contains("\"drawer\":null", drawer());

                // After resetState and logout the QR is scanned again; the state reads UNDEFINED
                // until the page 143 node is clicked and a second ToolReady line is logged.
                frm.resetState();
                frm.logout();
                BrowserTests.Scan(frm);
                Assert.Equal(WAState.UNDEFINED, Run(frm.getState()));
                BrowserTests.Click(frm, 143);
                string ready = CT.Current.ToolReady.Replace("{ToolCode}", frm.ToolCode);
                // The count is 2 because the first ready of this window already logged the same
                // text.
                Dialogs.Pump(() => frm.DataLog.ToList().Count(l => l.Message.Contains(ready)) == 2, 60000);
                Assert.Equal(WAState.CONNECTED, Run(frm.getState()));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void LabelCallsFindLabelsAndTheirChats()
        {
            var frm = Ready();
            try
            {
                // Labels come back in seed order; the second has id 2, and an unknown id gives
                // null.
                Assert.Equal(new[] { "New customer", "Paid", "Pending payment" }, Run(frm.getLabels()).Select(l => l.name));
                Label paid = Run(frm.getLabelById("2"));
                Assert.Equal("#64c4ff", paid.hexColor);
                Assert.Null(Run(frm.getLabelById("99")));
                Assert.Equal(new[] { Budi }, Run(paid.getChats()).Select(c => c.id._serialized));
                Assert.Equal(new[] { Budi, Siti }, Run(Run(frm.getLabels())[0].getChats()).Select(c => c.id._serialized));
                Assert.Equal(new[] { "Pending payment" }, Run(frm.getChatLabels(Toko)).Select(l => l.name));
                // An unknown chat gives an empty list and logs the page's error.
                Assert.Empty(Run(frm.getChatLabels(Nobody)));
                Assert.True(Failed(frm, $"getChatLabels '{Nobody}' : Evaluation failed: Error: Chat not found: {Nobody}"));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void CallsOnUnknownIdsOrWithFailingScriptsGiveTheirDefaultsAndLogTheError()
        {
            var frm = Ready();
            try
            {
                Assert.Null(Run(frm.getChatById(Nobody)));
                Assert.False(Run(frm.archiveChat(Nobody)));
                Assert.True(Failed(frm, $"archiveChat '{Nobody}' : Evaluation failed: Error: Chat not found: {Nobody}"));
                Assert.False(Run(frm.sendSeen(Nobody)));
                // getFormattedNumber appends @s.whatsapp.net to the text before the lookup, as the
                // logged call shows.
                Assert.Equal("", Run(frm.getFormattedNumber("abc")));
                Assert.True(Failed(frm, "getFormattedNumber 'abc@s.whatsapp.net' : Evaluation failed: Error: No country calling code"));

                // The script sources are settable fields: a script that throws makes getChats
                // return an empty list with the TypeError logged.
                frm.JsGetChats = "() => window.Store.Nothing.getModelsArray()";
                Assert.Empty(Run(frm.getChats()));
                Assert.True(Failed(frm, "getChats : Evaluation failed: TypeError: Cannot read properties of undefined"));
                // A state name the enum lacks maps to UNDEFINED, with an error logged.
                frm.JsGetState = "() => 'SOMETHING_ELSE'";
                Assert.Equal(WAState.UNDEFINED, Run(frm.getState()));
                Assert.True(Failed(frm, "getState : "));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void AnIncomingMessageIsLookedUpAndItsMediaUploaded()
        {
            var frm = Ready();
            try
            {
                // Debug mode is needed for the Debug-category lookup line checked below.
                BrowserTests.Click(frm, 142);
                // A GUID file name makes the uploaded file unique; the server saves it under a
                // prefix, matched here by "*-" + name, exactly once.
                string name = "nota-" + Guid.NewGuid().ToString("N") + ".png";
                Assert.True(BrowserTests.Post("wa/incoming", new
                {
                    from = Team, author = Joko, type = "image", body = "Nota belanja", mimetype = "image/png", filename = name,
                    data = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVQI12P4//8/AAX+Av7czFnnAAAAAElFTkSuQmCC",
                }));
                string uploads = Path.Combine(Dialogs.Root(), "stubs/server/state/upload");
                Dialogs.Pump(() => Directory.GetFiles(uploads, "*-" + name).Length == 1, 60000);
                // The group message's chat lookup is logged in Debug together with the group's
                // description.
                Assert.True(frm.DataLog.ToList().Any(l => l.Category == "Debug" && l.Message.StartsWith("getGroupChatNewById: ") && l.Message.Contains("Koordinasi penjualan harian")));

                Assert.True(BrowserTests.Post("wa/incoming", new { from = Joko, body = "Pak, pesan 2 dus" }));
                // A plain message from a contact logs its getContactById call with the contact's
                // name.
                Dialogs.Pump(() => frm.DataLog.ToList().Any(l => l.Message.StartsWith($"getContactById '{Joko}' : ") && l.Message.Contains("Pak Joko")));

                // A payload that is no JSON is logged with its step.
                using (new Dialogs(f => f.Close()))
                {
                    // Called directly with text that isn't JSON; inside the Dialogs scope each
                    // dialog form goes to f.Close(), and the failure is logged as step 2.
                    new AxCallback(frm).onAddMessageEvent("{ bukan json");
                    Dialogs.Pump(() => Failed(frm, "onAddMessageEvent step 2 : "));
                }
            }
            finally { frm.Stop(); }
        }
    }
}
