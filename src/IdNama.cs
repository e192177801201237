/*
 * A chat or contact id paired with its display name, as picked in the dialogs.
 */
namespace Obsalin
{
    public class IdNama
    {
        public string Id { get; set; }
        public string Nama { get; set; }

        public IdNama()
        {
        }

        public IdNama(string id, string nama)
        {
            Id = id;
            Nama = nama;
        }
    }
}
