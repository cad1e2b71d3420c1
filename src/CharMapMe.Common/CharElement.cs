using System;
using System.ComponentModel;
using System.Globalization;

namespace CharMapMe.Common
{
    /// <summary>
    /// Per-character row shown in the grid. Only Tags and HasTags raise change events.
    /// </summary>
    public class CharElement : INotifyPropertyChanged
    {
        private string tags;

        /// <summary>
        /// Caractère correspondant à l'unicode 
        /// </summary>
        public string Char { get; set; }
        /// <summary>
        /// Keystroke en décimal 
        /// </summary>
        public string Keystroke { get; set; }
        /// <summary>
        /// Code hexadecimal de l'unicode 
        /// </summary>
        public string HexCode { get; set; }
        /// <summary>
        /// Représentation décimale de l'unicode 
        /// </summary>
        public int DecimalValue
        {
            get
            {
                // Strips the "0x" prefix, so "0x00E9" parses to 233.
                return int.Parse(HexCode.Substring(2), NumberStyles.HexNumber);
            }
        }

        /// <summary>
        /// Tags permettant de stocker chaque caractères. permet de lier un caractère avec une appli tierce 
        /// </summary>
        public string Tags
        {
            get { return tags; }
            set
            {
                tags = value;
                RaisePropertyChanged("Tags");
                // HasTags is derived from Tags, so bindings on it need their own notification.
                RaisePropertyChanged("HasTags");
            }
        }

        public bool HasTags
        {
            get { return !string.IsNullOrEmpty(Tags); }
        }

        public CharElement(int unicode)
        {
            // Convert.ToChar throws OverflowException above 65535, so only code points up to that
            // value can be built.
            Char = Convert.ToChar(unicode).ToString();
            // Alt codes exist only up to 255 and are padded to four digits: 65 gives "0065", 300
            // gives an empty string.
            Keystroke = unicode <= 255 ? unicode.ToString("0000") : string.Empty;
            HexCode = "0x" + string.Format("{0:X04}", unicode);

            Tags = string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Toggles one tag: appends it when absent, removes it when present. Commas go around both
        /// sides so "Fav" never matches inside "Favorites". Example: "a,b" with "b" becomes ",a,"
        /// and is then trimmed to "a".
        /// </summary>
        public void ManageChartag(string tag)
        {
            // With an empty list the tag becomes the whole value, with no separator.
            if (string.IsNullOrEmpty(Tags))
            {
                Tags += tag;
            }
            else if (!("," + Tags + ",").Contains("," + tag + ","))
            {
                Tags += "," + tag;
            }
            else
            {
                Tags = ("," + Tags + ",").Replace("," + tag + ",", ",");
            }

            // on retire les virgules inutiles, en double par exemple
            Tags = Tags.Replace(",,", ",");
            if (Tags.StartsWith(","))
                Tags = Tags.Substring(1);
            if (Tags.EndsWith(","))
                Tags = Tags.Substring(0, Tags.Length - 1);
        }
    }
}
