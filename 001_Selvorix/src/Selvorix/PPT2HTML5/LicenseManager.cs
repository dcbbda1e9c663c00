using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using HtmlExport;
using Licensing;
using Security.Settings2;

namespace Selvorix.PPT2HTML5
{
    /// <summary>
    ///     Проверка лицензии. Without a key the converter runs a 30-day trial counted from the first
    ///     use by this user on this machine; a licence key for this product lifts it.
    /// </summary>
    internal class LicenseManager
    {
        private const int FreeDays = 30;

        // AES-256: the key is 32 bytes.
        private const int KeyStrength = 32;

        private readonly string _productId;

        private readonly CryptoSettings _crypto;

        // null while no key has been set
        private string _licenseKey;

        // the payload of the key set, or null when it does not decrypt, parse or match the product
        private LicenseInfo _info;

        public LicenseManager(string productId, string secret)
        {
            _productId = productId;
            _crypto = new CryptoSettings();
            _crypto.SetSource( secret );
            _crypto.SetStrength( KeyStrength );
        }

        /// <summary>
        ///     The key is the base64 of the payload encrypted with AES under the key and vector
        ///     derived from the secret. A key that fails to decrypt, to parse or to name this product
        ///     is kept, as an invalid one; a null key leaves the manager with no key.
        /// </summary>
        public void SetLicenseKey(string licenseKey)
        {
            _licenseKey = licenseKey;
            _info = null;
            if( licenseKey == null )
            {
                return;
            }
            try
            {
                LicenseInfo info = new LicenseInfo( licenseKey, 0, Decrypt( licenseKey ) );
                // every field is read once here, so a payload that does not parse fails now
                info.GetExpiryDate();
                info.IsTrialLicense();
                if( info.GetProductName() == _productId )
                {
                    _info = info;
                }
            }
            catch( Exception )
            {
            }
        }

        private string Decrypt(string licenseKey)
        {
            byte[] data = Convert.FromBase64String( licenseKey );
            using( Aes aes = Aes.Create() )
            using( ICryptoTransform decryptor = aes.CreateDecryptor( _crypto.GetKey(), _crypto.GetVector() ) )
            {
                return Encoding.UTF8.GetString( decryptor.TransformFinalBlock( data, 0, data.Length ) );
            }
        }

        /// <summary>
        ///     A key's expiry is checked at each call, so a key can expire while the manager lives.
        /// </summary>
        public LicenseStatus GetState()
        {
            if( _licenseKey == null )
            {
                return GetRemainingFreeDays() > 0 ? LicenseStatus.NotActivated : LicenseStatus.Expired;
            }
            if( _info == null )
            {
                return LicenseStatus.Invalid;
            }
            if( _info.IsExpired() )
            {
                return LicenseStatus.Expired;
            }
            return _info.IsTrialLicense() ? LicenseStatus.FreeTrial : LicenseStatus.Professional;
        }

        public LicenseStatus GetStatus()
        {
            return GetState() == LicenseStatus.Professional ? LicenseStatus.Professional : LicenseStatus.Trial;
        }

        /// <summary>
        ///     The free days keep the converter working whatever key is set.
        /// </summary>
        public bool IsValid()
        {
            if( GetRemainingFreeDays() > 0 )
            {
                return true;
            }
            return _info != null && !_info.IsExpired();
        }

        /// <summary>
        ///     Days are counted by calendar date: 30 on the day of first use, 0 from the 30th day after.
        /// </summary>
        public int GetRemainingFreeDays()
        {
            int used = ( DateTime.Now.Date - GetFirstUseDate().Date ).Days;
            return Math.Max( 0, FreeDays - used );
        }

        /// <summary>
        ///     The first-use date is kept in %LOCALAPPDATA%\Selvorix\PPT2HTML5\firstuse.txt (round-trip
        ///     "o" format) and written there on the first call. A file whose date does not parse gives
        ///     no free days.
        /// </summary>
        private static DateTime GetFirstUseDate()
        {
            string path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ),
                "Selvorix", "PPT2HTML5", "firstuse.txt" );
            if( !File.Exists( path ) )
            {
                Directory.CreateDirectory( Path.GetDirectoryName( path ) );
                File.WriteAllText( path, DateTime.Now.ToString( "o", CultureInfo.InvariantCulture ) );
            }
            DateTime firstUse;
            if( DateTime.TryParse( File.ReadAllText( path ).Trim(), CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind, out firstUse ) )
            {
                return firstUse;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        ///     Licensee, product and expiry of the key; the state's name when no usable key is set.
        /// </summary>
        public override string ToString()
        {
            if( _info == null )
            {
                return GetState().ToString();
            }
            return String.Format( "лицензия: {0}, продукт: {1}, действует до {2:d}",
                _info.GetLicenseeName(), _info.GetProductName(), _info.GetExpiryDate() );
        }
    }
}
