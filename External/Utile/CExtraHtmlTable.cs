/*
 * Builds a bordered, centred HTML table row by row and keeps each row's cells in alTable. The same
 * data can then be given back as HTML, XML, plain text or a comma list, or looked up by header and
 * row. The first row added becomes the header, because CellBegin and CellEnd swap td for th until
 * AddRow clears bFirsLine. Every print writes the HTML to one shared file under the data path and
 * hands that path to CComputer.PrintMyPage, so each print overwrites the last file.
 */
namespace External.Utile
{
    using External.LocalMachine;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public class CExtraHtmlTable
    {
        /// <summary>
        /// Holds one StringCollection per added row, header first; GetVal, GetXmlTable,
        /// GetTextTable and GetTableDB all read it.
        /// </summary>
        private ArrayList alTable = new ArrayList();
        private string sTableBegin = "<table border=\"1\" align=\"center\">";
        private string sTableEnd = "</table>";
        private string sRowBegin = "<tr>";
        private string sRowEnd = "</tr>";
        private string sCellBegin = "<td nowrap><p align=\"center\">";
        private string sCellEnd = "</td>";
        private string sTable = string.Empty;
        private bool bFirsLine = true;
        private StringCollection sLine;
        /// <summary>
        /// Being static, this is computed once from CDefine.sDataPath when the type is first used.
        /// </summary>
        private static string sPath = (CDefine.sDataPath + "\\Files\\PrintFile.html");

        public CExtraHtmlTable()
        {
            this.sTable = this.sTable + this.sTableBegin;
        }

        public void AddRow(params string[] sRow)
        {
            // The cell tags are read before bFirsLine is cleared below, so the first call produces
            // cells such as <th nowrap><p align="center">.
            this.sTable = this.sTable + this.sRowBegin;
            foreach (string str in sRow)
            {
                this.sTable = this.sTable + this.CellBegin + str + this.CellEnd;
            }
            this.sTable = this.sTable + this.sRowEnd;
            this.bFirsLine = false;
            this.sLine = new StringCollection();
            foreach (string str2 in sRow)
            {
                this.sLine.Add(str2);
            }
            this.alTable.Add(this.sLine);
        }

        public string GetHtmlTable()
        {
            // The closing tag is added only to the returned string, so rows can still be added
            // after this call.
            return (this.sTable + this.sTableEnd);
        }

        public string GetXmlTable()
        {
            _CXML xml = new _CXML("key.xml");
            foreach (StringCollection col in this.alTable)
            {
                // Every stored row, the header included, is passed with column 1 (spaces made
                // underscores) as the id and column 0 as the value, so each row needs at least two
                // cells.
                xml.ChangedNodeById(col[1].Replace(" ", "_"), col[0], true);
            }
            return xml.XmlDoc.InnerXml;
        }

        internal string GetTableDB()
        {
            string str = "";
            // Starts at 1 to skip the header and joins column 0 of the data rows; rows for cat and
            // dog give "cat,dog,", and Trim drops the final comma.
            for (int i = 1; i < this.alTable.Count; i++)
            {
                str = str + ((StringCollection) this.alTable[i])[0] + ",";
            }
            return str.Trim(new char[] { ',' });
        }

        public static string GetTable(ListView listView)
        {
            CExtraHtmlTable table = new CExtraHtmlTable();
            // Items must have no more sub-items than there are columns; an item with fewer leaves
            // nulls, which concatenation renders as empty cells.
            int length = listView.Columns.Count;
            string[] sRow = new string[length];
            int index = 0;
            foreach (ColumnHeader header in listView.Columns)
            {
                sRow[index++] = header.Text;
            }
            table.AddRow(sRow);
            foreach (ListViewItem item in listView.Items)
            {
                sRow = new string[length];
                index = 0;
                foreach (ListViewItem.ListViewSubItem item2 in item.SubItems)
                {
                    sRow[index++] = item2.Text;
                }
                table.AddRow(sRow);
            }
            return table.GetHtmlTable();
        }

        public static string GetTable(ArrayList alWords)
        {
            CExtraHtmlTable table = new CExtraHtmlTable();
            table.AddRow(new string[] { "  אנגלית  ", "  עברית  ", "  תעתיק  ", "  חלק הדיבר  " });
            foreach (CWord word in alWords)
            {
                table.AddRow(new string[] { word.sEng, word.sHeb, word.EngInHeb, word.PartOfSpeechHeb });
            }
            return table.GetHtmlTable();
        }

        public string GetTextTable()
        {
            string str = string.Empty;
            foreach (StringCollection col in this.alTable)
            {
                // Each line is column 1 with underscores, a colon and tab, then column 0.
                str = str + ((col[1].Replace(" ", "_") + " :\t") + col[0]) + Environment.NewLine;
            }
            return str;
        }

        public string GetVal(string sRow, string sCol)
        {
            // Both indexes start at -1 to mean not found, and when several header cells or data
            // rows match, the last one wins; alTable[0] is read unconditionally, so the header row
            // must exist.
            int num = -1;
            int num2 = -1;
            StringCollection col = (StringCollection) this.alTable[0];
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].Equals(sCol))
                {
                    num = i;
                }
            }
            if (num < 0)
            {
                return "";
            }
            for (int j = 1; j < this.alTable.Count; j++)
            {
                StringCollection col2 = (StringCollection) this.alTable[j];
                // sRow may match any cell of a data row, not only the first.
                for (int k = 0; k < col2.Count; k++)
                {
                    if (col2[k].Equals(sRow))
                    {
                        num2 = j;
                    }
                }
            }
            if (num2 < 0)
            {
                return "";
            }
            return ((StringCollection) this.alTable[num2])[num];
        }

        public void PrintTable()
        {
            string text = this.GetHtmlTable();
            // Encoding.Unicode writes UTF-16 with a byte-order mark, which can hold the Hebrew
            // header text.
            File.WriteAllText(sPath, text, Encoding.Unicode);
            CComputer.PrintMyPage(sPath);
        }

        public static void PrintTable(ListView listView)
        {
            string text = GetTable(listView);
            File.WriteAllText(sPath, text, Encoding.Unicode);
            CComputer.PrintMyPage(sPath);
        }

        public static void PrintTable(ArrayList alWords)
        {
            string text = GetTable(alWords);
            File.WriteAllText(sPath, text, Encoding.Unicode);
            CComputer.PrintMyPage(sPath);
        }

        public ArrayList Table
        {
            get
            {
                return this.alTable;
            }
        }

        private string CellBegin
        {
            get
            {
                if (this.bFirsLine)
                {
                    return this.sCellBegin.Replace("td", "th");
                }
                return this.sCellBegin;
            }
        }

        private string CellEnd
        {
            get
            {
                if (this.bFirsLine)
                {
                    return this.sCellEnd.Replace("td", "th");
                }
                return this.sCellEnd;
            }
        }
    }
}
