/*
 * Pins the results of the library's static helpers: card-number and check-digit rules, the Trans
 * text encoding, string and collection helpers, the SMS request XML and list-box matching. The
 * tests need no files or settings, so they call the helpers directly with literal inputs.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using External.Passwords;
using External.Utile;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        [Fact]
        public void CreditCard_PassesEitherCheck_WithinItsLengths()
        {
            // The two card numbers differ only in their last digit, so the second one fails only
            // on its checksum.
            Assert.True(CCreditCard.CheckAllCard("4111111111111111"));
            Assert.False(CCreditCard.CheckAllCard("4111111111111112"));
            Assert.False(CCreditCard.CheckAllCard("0000000000"));
            Assert.False(CCreditCard.CheckAllCard("00000000000000000000"));
            // The eight-digit form of the same digits is accepted as well as the nine-digit one,
            // while a tenth digit or a changed final digit is rejected.
            Assert.True(CCreditCard.CheckIsracard("000000019"));
            Assert.True(CCreditCard.CheckIsracard("00000019"));
            Assert.False(CCreditCard.CheckIsracard("000000018"));
            Assert.False(CCreditCard.CheckIsracard("0000000190"));
            Assert.True(CCreditCard.CreditCardCheck("4111111111111111"));
            Assert.True(CCreditCard.CreditCardCheck("00000019"));
            Assert.False(CCreditCard.CreditCardCheck("12345"));
            // A letter inside the number is expected to throw FormatException rather than return
            // false.
            Assert.Throws<FormatException>(() => CCreditCard.CreditCardCheck("4111a11111111111"));
        }

        [Fact]
        public void FindLastDigit_ComputesTheCheckDigit()
        {
            var digit = new CFindLastDigit { Id = 1 };
            digit.generateDigit();
            Assert.Equal(8, digit.Digit);
            digit = new CFindLastDigit { Id = 12345678 };
            digit.generateDigit();
            Assert.Equal(2, digit.Digit);
            // Reusing the instance with a new Id gives 8 again, so generateDigit works from the
            // current Id each time and keeps nothing from the earlier result.
            digit.Id = 1;
            digit.generateDigit();
            Assert.Equal(8, digit.Digit);
            digit = new CFindLastDigit { Id = 0 };
            digit.generateDigit();
            Assert.Equal(0, digit.Digit);
        }

        [Fact]
        public void Trans_EncodesAndDecodes()
        {
            // Each character becomes "-" plus its decimal code: 'A' is 65, 'b' is 98 and 'ש'
            // (U+05E9) is 1513.
            Assert.Equal("-65-98-1513", Trans.Translate("Abש"));
            Assert.Equal("Abש", Trans.ReTranslate("-65-98-1513"));
            Assert.Equal(string.Empty, Trans.Translate(string.Empty));
            // Decoding stops at the first part that is not a number, so the "-66" after "-x" is
            // dropped.
            Assert.Equal("A", Trans.ReTranslate("-65-x-66"));
        }

        [Fact]
        public void ExtraString_Rules()
        {
            // The marker "highlightX " is 11 characters long, so 11 is just past the first marker.
            // In the second call, 37 is just past the third marker, where 'c' sits.
            Assert.Equal(11, CExtraString.IndexOf(0, "highlightX ", "highlightX a highlightX b highlightX c"));
            Assert.Equal(37, CExtraString.IndexOf(1, "highlightX ", "highlightX a highlightX b highlightX c"));
            Assert.Equal("ababab", CExtraString.GetNumOfValue("ab", 3));
            Assert.Equal(string.Empty, CExtraString.GetNumOfValue("ab", 0));
            Assert.Equal("050", CExtraString.Append("5", "0", 3));
            // A value already longer than the requested length is returned unchanged.
            Assert.Equal("long", CExtraString.Append("long", "0", 3));
            var sc = new StringCollection { "old" };
            // With false the copied items are appended, so "old" stays and the count becomes 3.
            CExtraString.Copy(new[] { "a", "b" }, sc, false);
            Assert.Equal(3, sc.Count);
            CExtraString.Copy(new[] { "a", "b" }, sc, true);
            // A null source with the clear flag set leaves the collection as it was, so the array
            // below still holds "a" and "b" from the clearing copy before it.
            CExtraString.Copy(null, sc, true);
            string[] arr;
            CExtraString.Copy(sc, out arr);
            Assert.Equal(new[] { "a", "b" }, arr);
            Assert.Equal("Hello", CExtraString.Rtf2Txt(@"{\rtf1\ansi Hello}").Trim());
        }

        [Fact]
        public void XmlSendSms_KeepsEachValueAsText()
        {
            // The type is looked up by name and called through reflection rather than referenced
            // directly.
            Type type = typeof(CExtraString).Assembly.GetType("External.Utile.CXMLSendSMS");
            object sms = Activator.CreateInstance(type, "R&D", "<pass>");
            type.GetMethod("AddReciver", new[] { typeof(string) }).Invoke(sms, new object[] { "050&1" });
            var doc = new XmlDocument();
            doc.LoadXml((string)type.GetMethod("BuildListForSend").Invoke(sms, null));
            // The XML must parse, and each InnerText must equal the raw input, so '&' and '<' have
            // to reach the document escaped and not as markup.
            Assert.Equal("R&D", doc.SelectSingleNode("//USERNAME").InnerText);
            Assert.Equal("<pass>", doc.SelectSingleNode("//PASSWORD").InnerText);
            Assert.Equal("050&1", doc.SelectSingleNode("//MOBILE_NUMBER").InnerText);
        }

        [Fact]
        public void StringHelper_Rules()
        {
            var list = new ListBox();
            list.Items.AddRange(new object[] { ".txt", ".xml" });
            var checkedList = new CheckedListBox();
            checkedList.Items.AddRange(new object[] { "a.txt", "b" });
            Assert.True(CStringHelper.IsEndWith("x.xml", list.Items));
            Assert.False(CStringHelper.IsEndWith("x.doc", list.Items));
            // "xa.txt" ends with the item "a.txt", so suffix matching works on item text from
            // either kind of list.
            Assert.True(CStringHelper.IsEndWith("xa.txt", checkedList.Items));
            Assert.True(CStringHelper.IsContain("b", checkedList.Items));
            // "a" is only part of an item, and IsContain needs a whole-item match, so it fails
            // while "b" succeeds.
            Assert.False(CStringHelper.IsContain("a", checkedList.Items));
            Assert.True(CStringHelper.IsContain(new[] { "x", "y" }, "y"));
            Assert.False(CStringHelper.IsContain(new[] { "x", "y" }, "z"));
            Assert.True(CStringHelper.BoolParseHtml("<p>-true-</p>"));
            Assert.False(CStringHelper.BoolParseHtml("<p>-false-</p>"));
            // A body without the dashed true or false marker gives null rather than false.
            Assert.Null(CStringHelper.BoolParseHtml("<p>error</p>"));
        }
    }
}
