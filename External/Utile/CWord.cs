using System.Collections.Generic;

namespace External.Utile
{
    /// <summary>
    /// Represent word Eng<->Heb and holds Dictionary information
    /// </summary>
    public abstract class CWord
    {
        /// <summary>
        /// Gets or sets the English word
        /// </summary>
        public string sEng = "";

        /// <summary>
        /// Gets or sets the word part of speech in English
        /// </summary>
        protected string sPartOfSpeechEng = "";

        /// <summary>
        /// Gets or sets which dictionary the word came from
        /// </summary>
        public int iDicNumber = -1;

        /// <summary>
        /// Gets or sets which article the word came from
        /// </summary>
        public int iTextNumber = -1;

        /// <summary>
        /// Gets or sets the Hebrew word
        /// </summary>
        public string sHeb = "";

        /// <summary>
        /// Gets or sets how this word is spelled in Hebrew
        /// </summary>
        protected string sEngInHeb = "";

        /// <summary>
        /// Gets or sets the word part of speech in Hebrew (may be empty)
        /// </summary>
        protected string sPartOfSpeechHeb = "";

        /// <summary>
        /// Gets or sets the word ending
        /// </summary>
        public string sEngEnd = "";

        public bool bCorrect = false;

        /// <summary>
        /// Returns how this word is spelled in Hebrew
        /// </summary>
        public abstract string EngInHeb { get; set; }

        /// <summary>
        /// Returns the word part of speech in Hebrew (may be empty)
        /// </summary>
        public abstract string PartOfSpeechHeb { get; set; }
    }
}
