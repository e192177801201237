/*
 * Builds a BusinessContact when the dynamic data's isBusiness flag is true, otherwise a plain
 * Contact.
 */
namespace Obsalin
{
    public static class ContactFactory
    {

        public static Contact create(FrmWhatsApp frmPlugin, dynamic data)
        {
            // Null is checked first since casting a null dynamic value to bool throws.
            if (data.isBusiness != null && (bool)data.isBusiness)
            {
                return new BusinessContact(frmPlugin, data);
            }
            else
            {
                return new Contact(frmPlugin, data);
            }

        }

    }
}
