/*
 * Checks that EncryptionManager round-trips passwords and URL identifiers, and that a value moves
 * over to EncryptionManagerNew.
 */
using System.Web;
using BLL.Base;
using Xunit;

namespace Base.Tests
{
    public class EncryptionManagerTests
    {
        [Fact]
        public void A_password_decrypts_to_what_was_encrypted_and_verifies_only_against_it()
        {
            // The password has a space and a non-ASCII letter, which the round trip must keep.
            var stored = EncryptionManager.Encrypt("P@ss wörd 123");

            Assert.NotEqual("P@ss wörd 123", stored);
            Assert.Equal("P@ss wörd 123", EncryptionManager.Decrypt(stored));
            Assert.True(EncryptionManager.Verify(stored, "P@ss wörd 123"));
            Assert.False(EncryptionManager.Verify(stored, "P@ss wörd 124"));
        }

        [Fact]
        public void An_id_encrypted_for_a_url_survives_url_decoding_and_decrypts_back()
        {
            // Every id from 0 to 299 is tried. URL-encoding the output must leave it unchanged, so
            // it holds no characters that need escaping.
            for (var id = 0; id < 300; id++)
            {
                var inUrl = EncryptionManager.EncryptUrl(id.ToString());

                Assert.Equal(HttpUtility.UrlEncode(inUrl), inUrl);
                Assert.Equal(id, int.Parse(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(inUrl))));
            }
        }

        [Fact]
        public void A_password_moved_to_the_new_encryption_reads_back_with_it()
        {
            var stored = EncryptionManager.Encrypt("secret");

            // To move a value, it is decrypted with the old manager and encrypted again with the
            // new one.
            var moved = EncryptionManagerNew.Encrypt(EncryptionManager.Decrypt(stored));

            Assert.NotEqual(stored, moved);
            Assert.Equal("secret", EncryptionManagerNew.Decrypt(moved));
        }
    }
}
