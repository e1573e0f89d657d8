/*
 * Holds one shared QuickBooks OAuth2 client and the credentials it was built from. Callers reach
 * the object through Instance, call Initialize to fill Tokens and create Client, then read both
 * properties.
 */
using System;
using Intuit.Ipp.OAuth2PlatformClient;
using BusinessEntity.QuickBooks;
using qbs = QuickBooksServiceLayer.Shared;

namespace QuickBooksServiceLayer.Shared {
    public class QboLocal {

        private static QboLocal instance;
        public QboAuthTokens Tokens { get; set; }
        public OAuth2Client Client { get; set; }

        private QboLocal(){}

        public static QboLocal Instance {

            get {

                // The object is created lazily on the first read of Instance, and later reads
                // return that same object.
                if(instance == null){

                    instance = new QboLocal();
                }
                return instance;
            }
        }

        // call on application start
        public void Initialize() {

            Tokens = new QboAuthTokens {
                ClientId = "YOUR_CLIENT_ID",
                ClientSecret = "YOUR_CLIENT_SECRET",
                RedirectUrl = "https://www.app.example/QuickBooksLoginSuccessful.html",
                Environment = "production"
            };

            // Client is created only when ClientId and ClientSecret are both non-empty; otherwise
            // the exception leaves Tokens replaced but Client unchanged.
            if( !string.IsNullOrEmpty(Tokens.ClientId) && !string.IsNullOrEmpty(Tokens.ClientSecret)){

                Client = new OAuth2Client(



                Tokens.ClientId,
                Tokens.ClientSecret,
                Tokens.RedirectUrl,
                Tokens.Environment);
            }
            else{
                throw new System.IO.InvalidDataException(
                    "The ClientId or ClientSecret was null or empty.\nMake sure that 'Tokens.jsonc' is setup with your credentials.");
            }
        }


    } // eoc

} //eon
