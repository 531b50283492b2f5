/*
 * Keeps registration state in the settings XML and checks digit rules for serials and keys.
 * Registration counts only when the stored flag reads true and the stored computer name equals the
 * current machine name; Init reloads both and writes the machine name on first run. A serial is
 * three four-digit groups whose third group is derived digit by digit from the first two. CheckKey
 * tests key digits against sums of serial digits, and IsMatchApp ties a code's first digit to the
 * running app type.
 */
using System;
using External.LocalMachine;

namespace External.Passwords
{
    public class CPass
    {
        private string registered;
        private string ComputerName;
        public CPass()
        {
            Init();
            CreateMachineNumber();
        }

        private void CreateMachineNumber()
        {
            // The code is the product of the character codes of at most the first six machine-name
            // characters, times the user-name length; "AB" with a five-letter user name gives
            // 65*66*5 = 21450, which has five digits, so the constant is added.
            string sMName = System.Environment.MachineName;
            long lCode = 1;
            for (int i = 0; (i < sMName.Length) && (i < 6); i++)
            {
                lCode *= (byte)sMName[i];
            }
            lCode *= System.Environment.UserName.Length;
            if (lCode.ToString().Length < 6)
                lCode += 13791519;
        }

        public void Init()
        {
            registered = CDefine.XmlSettings.GetValByNode("Registration", "registered");
            // When no computer name is stored, it writes the current one and saves without setting
            // the field; the next Init, such as the one IsRegistered makes, reads it back.
            if (CDefine.XmlSettings.GetValByNode("Registration", "ComputerName").Equals(String.Empty))
            {
                CDefine.XmlSettings.ChangedNodeById("Registration", "ComputerName", System.Environment.MachineName);
                CDefine.XmlSettings.Save();
            }
            else
            {
                ComputerName = CDefine.XmlSettings.GetValByNode("Registration", "ComputerName");
            }
        }

        public bool IsRegistered()
        {
            Init();
            // The flag is compared case-insensitively but the machine name exactly, so a settings
            // file copied to a differently named machine fails the check.
            if (registered.ToLower() == "true" && ComputerName == System.Environment.MachineName)
                return true;
            return false;
        }

        public void RegisteredConformed()
        {
            // only if we still havent
            registered = CDefine.XmlSettings.GetValByNode("Registration", "registered");
            if (registered != "true")
            {
                CDefine.XmlSettings.ChangedNodeById("Registration", "registered", "true");
                CDefine.XmlSettings.Save();
            }
        }

        public void UnRegister()
        {
            // "NoComputer" is not empty, so Init keeps it instead of storing the machine name, and
            // IsRegistered stays false on any machine not named that.
            CDefine.XmlSettings.ChangedNodeById("Registration", "registered", "false");
            CDefine.XmlSettings.ChangedNodeById("Registration", "ComputerName", "NoComputer");
            CDefine.XmlSettings.Save();
        }

        public bool IsPassValid(string p_1, string p_2, string p_3)
        {
            int x, y, z;
            // Structure is checked first so that each Parse below sees exactly four digit
            // characters.
            if (!IsValidStructure(p_1, p_2, p_3))
            {
                return false;
            }
            x = int.Parse(p_1);
            y = int.Parse(p_2);
            z = int.Parse(p_3);
            if (!CheckModGroups(p_1, p_2, p_3))
            {
                return false;
            }
            return true;
        }

        private bool CheckModGroups(string p_1, string p_2, string p_3)
        {
            for (int i = 0; i < 4; i++)
            {
                if (!CheckModDigits(p_1[i], p_2[i], p_3[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private bool CheckModDigits(char p_1, char p_2, char p_3)
        {
            int d_1 = int.Parse(p_1.ToString());
            int d_2 = int.Parse(p_2.ToString());
            int d_3 = int.Parse(p_3.ToString());
            // The third digit must equal (a + b + a*b) mod 10: groups 1234 and 5678 give
            // 1+5+5=11→1, 2+6+12=20→0, 3+7+21=31→1 and 4+8+32=44→4, so the third group must be
            // 1014.
            if ((d_1 + d_2 + d_1 * d_2) % 10 == d_3)
            {
                return true;
            }
            else
                return false;

        }

        private bool IsValidStructure(string p_1, string p_2, string p_3)
        {
            if (p_1.Length != 4 || p_2.Length != 4 || p_3.Length != 4)
            {
                return false;
            }

            if (!IsNumber(p_1) || !IsNumber(p_2) || !IsNumber(p_3))
                return false;
            return true;

        }

        private bool IsNumber(string str)
        {
            // An empty string passes here, but the length check in IsValidStructure rejects it
            // before this runs.
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsDigit(str, i))
                {
                    return false;
                }


            }
            return true;
        }

        private bool IsValisStructure(string str)
        {
            string[] parts = str.Split('-');
            if (parts.Length != 3)
            {
                return false;
            }
            return IsValidStructure(parts[0], parts[1], parts[2]);
        }

        public int getFinalGroup(int i_1, int i_2)
        {
            // Applies the CheckModDigits rule to two ints, so 1234 and 5678 give 1014. Inputs
            // under 1000 have fewer than four characters and make the indexing throw, and a result
            // that starts with 0 comes back as a shorter number.
            string s1 = i_1.ToString();
            string s2 = i_2.ToString();
            string final = string.Empty;
            int x, y;
            for (int i = 0; i < 4; i++)
            {
                x = int.Parse(s1[i].ToString());
                y = int.Parse(s2[i].ToString());
                final += ((x + y + x * y) % 10).ToString();
            }
            return int.Parse(final);
        }


        public bool CheckKey(string p_1, string p_2, string p_3
            , string k_1, string k_2, string k_3)
        {
            if (!(IsValidStructure(p_1, p_2, p_3) && IsValidStructure(k_1, k_2, k_3)))
                return false;
            // Key group 1 is tested against serial group 1, and key group 2 against serial group
            // 2.
            if (!CheckSubKey_1(p_1, k_1) || !CheckSubKey_1(p_2, k_2))
            {
                return false;
            }

            return true;
        }

        private bool CheckSubKey_1(string p_1, string k_1)
        {
            //Match Groups...
            int p1, p2, p3, p4, k1, k2, k3, k4;
            // Each key digit must equal the other three serial digits summed mod 10, so serial
            // group 1234 needs key group 9876 (2+3+4=9, 1+3+4=8, 1+2+4=7, 1+2+3=6).
            p1 = int.Parse(p_1[0].ToString());
            p2 = int.Parse(p_1[1].ToString());
            p3 = int.Parse(p_1[2].ToString());
            p4 = int.Parse(p_1[3].ToString());

            k1 = int.Parse(k_1[0].ToString());
            k2 = int.Parse(k_1[1].ToString());
            k3 = int.Parse(k_1[2].ToString());
            k4 = int.Parse(k_1[3].ToString());
            //check Groups...
            if (!CheckSubKey_2(k1, p2, p3, p4))
            { return false; }
            if (!CheckSubKey_2(k2, p1, p3, p4))
            { return false; }
            if (!CheckSubKey_2(k3, p1, p2, p4))
            { return false; }
            if (!CheckSubKey_2(k4, p1, p2, p3))
            { return false; }

            return true;
        }

        private bool CheckSubKey_2(int i_k
            , int i_p_x, int i_p_y, int i_p_z)
        {
            if ((i_p_x + i_p_y + i_p_z) % 10 == i_k)
                return true;
            else return false;
        }

        /// <summary>
        /// True match, false else
        /// </summary>
        ///  <summary>
        /// check if this key match the app before we giving user to much time
        /// </summary>
        public bool IsMatchApp(string p)
        {
            bool bIsMatch = false;
            // Only the first character counts, and any other leading character gives false.
            switch (p[0].ToString())
            {
                 
                case "1"://this is learn app
                    if (CDefine.e_AppType.Equals(eAppType.Learn))
                    {
                        bIsMatch = true;
                    }
                    break;
                case "2"://this is Trivia app
                    if (CDefine.e_AppType.Equals(eAppType.Trivia))
                    {
                        bIsMatch = true;
                    }
                    break;
                case "3"://this is Riddle app
                    if (CDefine.e_AppType.Equals(eAppType.Riddle))
                    {
                        bIsMatch = true;
                    }
                    break;
                default:
                    break;
            }

            return bIsMatch;
        }
    }//end of class---
    
}//end of main name space--
