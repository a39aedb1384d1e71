/*
 * Splits a parcel label into an ada and up to two parsel parts, first on underscore and then on
 * slash.
 */
using System;

namespace BravaZa.GeoCAD.Utils
{
    using String = System.String;

    public class PolygonTextParser
    {
        
        String ada;
        String parsel1;
        String parsel2;

        public PolygonTextParser(string text)
        {
            Parse(text);
        }

        /// <summary>
        /// For "101_5/2" this gives ada 101, parsel1 5 and parsel2 2; "101/5" gives 101, 5 and an
        /// empty parsel2; "101" becomes the ada alone. The fields are not cleared first, so a
        /// second call can keep parsel values from the previous one.
        /// </summary>
        public void Parse(String text)
        {
            //_ karakterine göre ayrımı yapıyoruz
            String[] toparray = text.Split(new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
            // Empty entries are dropped, so "_5" has one part and falls to the slash branch, where
            // the whole text becomes the ada. Parts after the second are ignored.
            if (toparray.Length > 1)
            {
                
                ada = toparray[0];
                //"/" ile ayrılmışmı kontrol etmek için
                parsel1 = toparray[1];
                String[] tmparray = parsel1.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (tmparray.Length > 1)
                {
                    parsel1 = tmparray[0];
                    parsel2 = tmparray[1];
                }
            }
            else
            {
                //"/" ile ayrılmışmı kontrol etmek için
                String[] tmparray = text.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (tmparray.Length > 1)
                {
                    ada = tmparray[0];
                    parsel1 = tmparray[1];
                    parsel2 = String.Empty;
                }
                else
                {
                    //tamamı ada 
                    ada = text;
                }
            }
        }
        public String Ada
        {
            get { return ada; }
            set { ada = value; }
        }
        public String Parsel1
        {
            get { return parsel1; }
            set { parsel1 = value; }
        }
        public String Parsel2
        {
            get { return parsel2; }
            set { parsel2 = value; }
        }
    }
}
