/*
 * Reads the device's info JSON: firmware version, article number, hardware variant, and a colour
 * looked up by article number. Values are read straight from the dictionary, so a missing key
 * throws KeyNotFoundException.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Collections.Generic;
using System.Linq;
using System;

namespace IxviDor.Products.Base.Models.Device.RestApi.Messages
{
    public class Info : AbstractJsonMessage
    {
        public Info(Dictionary<string, dynamic> data) : base(data)
        {
        }

        public static Info FromString(string json)
        {
            return new Info(JsonToDictionary(json));
        }

        public string GetFirmwareVersion()
        {
            return data["firmwareVersion"];
        }

        public string GetOriginalArticleNumber() 
        {
            var originalArticleNumber = data["articleNumber"];
            // A JSON number arrives as a non-string value and is converted to text; a JSON string
            // is returned as it is.
            return originalArticleNumber is string ? originalArticleNumber : originalArticleNumber.ToString();
        }

        public string GetArticleNumber()
        {
            var articleNumber = GetOriginalArticleNumber();

            if (!articleNumber.All(Char.IsDigit))
            {
                return articleNumber;
            }

            // add dot separator after Every 3rd character
            var formattedArticleNumber = "";
            // A dot goes before every index that is a nonzero multiple of three, so "123456789"
            // becomes "123.456.789" and "1234" becomes "123.4".
            for (var i = 0; i < articleNumber.Length; i++)
            {
                if (i > 0 && i % 3 == 0)
                {
                    formattedArticleNumber += ".";
                }
                formattedArticleNumber += articleNumber[i];
            }

            return formattedArticleNumber;
        }

        public int GetHardwareVariant()
        {
            return data["hardware"]["hardwareVariant"];
        }

        public string GetColor()
        {
            // The default colour is used when no entry has this article number.
            var deviceColor = DeviceVariant.GetColorFromArticleNumber(GetArticleNumber());
            // The lookup uses the dotted form of the article number.
            return deviceColor ?? ESign.Models.Configurator.Config.Device.DefaultColor;
        }
    }
}
