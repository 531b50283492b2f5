/*
 * Builds a bordered, centred HTML table row by row and keeps each row's cells in alTable. The same
 * data can then be given back as HTML, XML, plain text or a comma list, or looked up by header and
 * row. The first row added becomes the header, because CellBegin and CellEnd swap td for th until
 * AddRow clears bFirstLine. Every print writes the HTML to one shared file under the data path and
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
        private bool bFirstLine = true;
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
            // The cell tags are read before bFirstLine is cleared below, so the first call produces
            // cells such as <th nowrap><p align="center">.
            this.sTable = this.sTable + this.sRowBegin;
            foreach (string sCell in sRow)
            {
                this.sTable = this.sTable + this.CellBegin + sCell + this.CellEnd;
            }
            this.sTable = this.sTable + this.sRowEnd;
            this.bFirstLine = false;
            this.sLine = new StringCollection();
            foreach (string sCell in sRow)
            {
                this.sLine.Add(sCell);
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
            foreach (StringCollection row in this.alTable)
            {
                // Every stored row, the header included, is passed with column 1 (spaces made
                // underscores) as the id and column 0 as the value, so each row needs at least two
                // cells.
                xml.ChangedNodeById(row[1].Replace(" ", "_"), row[0], true);
            }
            return xml.XmlDoc.InnerXml;
        }

        internal string GetTableDB()
        {
            string sList = "";
            // Starts at 1 to skip the header and joins column 0 of the data rows; rows for cat and
            // dog give "cat,dog,", and Trim drops the final comma.
            for (int i = 1; i < this.alTable.Count; i++)
            {
                sList = sList + ((StringCollection) this.alTable[i])[0] + ",";
            }
            return sList.Trim(new char[] { ',' });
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
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    sRow[index++] = subItem.Text;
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
            string sText = string.Empty;
            foreach (StringCollection row in this.alTable)
            {
                // Each line is column 1 with underscores, a colon and tab, then column 0.
                sText = sText + ((row[1].Replace(" ", "_") + " :\t") + row[0]) + Environment.NewLine;
            }
            return sText;
        }

        public string GetVal(string sRow, string sCol)
        {
            // Both indexes start at -1 to mean not found, and when several header cells or data
            // rows match, the last one wins; alTable[0] is read unconditionally, so the header row
            // must exist.
            int iCol = -1;
            int iRow = -1;
            StringCollection header = (StringCollection) this.alTable[0];
            for (int i = 0; i < header.Count; i++)
            {
                if (header[i].Equals(sCol))
                {
                    iCol = i;
                }
            }
            if (iCol < 0)
            {
                return "";
            }
            for (int j = 1; j < this.alTable.Count; j++)
            {
                StringCollection row = (StringCollection) this.alTable[j];
                // sRow may match any cell of a data row, not only the first.
                for (int k = 0; k < row.Count; k++)
                {
                    if (row[k].Equals(sRow))
                    {
                        iRow = j;
                    }
                }
            }
            if (iRow < 0)
            {
                return "";
            }
            return ((StringCollection) this.alTable[iRow])[iCol];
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
                if (this.bFirstLine)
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
                if (this.bFirstLine)
                {
                    return this.sCellEnd.Replace("td", "th");
                }
                return this.sCellEnd;
            }
        }
    }
}
