/*
 * Static network helpers that look up the local address, fetch a web page as text, probe
 * connectivity and launch a URL or file. The GetWebReq overloads all funnel into the (string,
 * bool) version, which returns the body decoded as UTF-8, or an empty string on any exception.
 * GetRemoteIp, GetInternetTime and CheckConnection are built on it, so for them an empty result
 * can mean either a failure or a page that returned nothing.
 */
using System;
using System.Net;
using System.IO;
using External.LocalMachine;
using System.Windows.Forms;
using System.Text;
using System.Threading;



namespace External.Internet
{
	#region Classe - CExtraInternat




				public class CExtraInternat
				{
                    /// <summary>
                    /// Gets the Local IP
                    /// </summary>
                    /// <returns></returns>
                    public static string GetLocalIp()
                    {
                        string hostName = Dns.GetHostName();
                        // Takes the first entry of the host's address list, whatever address
                        // family it happens to be.
                        IPAddress ipadd = Dns.GetHostEntry(hostName).AddressList[0];
                        return ipadd.ToString();
                    }



					/// <summary>
					/// Gets the Remote IP
					/// </summary>
					/// <returns></returns>
					public static string GetRemoteIp()
					{
                        // The page address comes from CWebPage.GetUtilePage by key, and the IP is
                        // whatever text that page returns.
                        string sIPpage = CWebPage.GetUtilePage("GetIP");
                        return GetWebReq(sIPpage);
					}


                    /// <summary>
                    /// Gets the old date from Internet Server
                    /// </summary>
                    /// <returns></returns>
                    public static string GetInternetTime()
					{
                        string sDatepage = CWebPage.GetUtilePage("InternetTime");
                        return GetWebReq(sDatepage);
					}



                    public static string GetWebReq(string Page, string sQuery)
                    {
                        // Example: Page "p.asp" with sQuery "a=1" requests "p.asp?a=1". sQuery is
                        // appended as given, with no encoding.
                        return GetWebReq(Page + "?" + sQuery);
                    }
                                      

                    /// <summary>
                    /// Generic Get page request from web
                    /// </summary>
                    /// <param name="Page"></param>
                    /// <returns></returns>
                    public static string GetWebReq(string Page)
                    {
                        // The single-argument form always logs failures.
                        return GetWebReq(Page, true);
                    }

                    public static string GetWebReq(string Page, bool bLogExceptionWriter)
                    {
                        try
                        {
                            WebRequest req = WebRequest.Create(Page);
                            WebResponse resp = req.GetResponse();
                            Stream stream = resp.GetResponseStream();
                            // The body is decoded as UTF-8 whatever charset the server declares.
                            Encoding enc = System.Text.Encoding.GetEncoding("utf-8"); 
                            StreamReader sr = new StreamReader(stream, enc);
                            string sResult = sr.ReadToEnd();
                            sr.Close();
                            resp.Close();
                            return sResult;
                        }
                        catch (Exception exc)
                        {
                            // The flag controls only logging, because an empty string is returned
                            // either way.
                            if (bLogExceptionWriter)
                            {
                                CExtraData.LogExceptionWriter(exc);
                            }
                        }
                        return string.Empty;
                    }






					/// <summary>
					/// Checkes the internet connection to www.google.com page
					/// </summary>
					/// <param name="bShowMsg"></param>
					/// <returns></returns>
					public static bool CheckConnection(bool bShowMsg)
					{
						// A connection is judged only by whether a fixed public page returns a
						// non-empty body. The same flag decides both exception logging and the
						// dialog.
						if (CExtraInternat.GetWebReq("http://www.google.com", bShowMsg).Equals(string.Empty))
						{
							if (bShowMsg)
							{
								// Shows a fixed message to the user when no connection is found.
								MessageBox.Show("אינך מקושר לאינטרנט");
							}
							return false;
						}
						return true;
					}

					public static bool CheckConnection()
					{
						return CExtraInternat.CheckConnection(true);
					}




					public static void OpenUrl(string FileName)
					{
						ThreadStart _OpenUrlThread;
						Thread _MyThread;
						// The anonymous delegate captures FileName, so the new thread receives the
						// caller's string.
						_OpenUrlThread = delegate() { OpenUrlThread(FileName); };
						_MyThread = new Thread(_OpenUrlThread);
						// Starting a separate thread keeps the caller from waiting for
						// Process.Start, and any failure is logged on that thread instead of being
						// thrown back.
						_MyThread.Start();
					}

					//thread function
					private static void OpenUrlThread(string FileName)
					{
						try
						{
							// Process.Start with a URL or document path opens it through the
							// shell's default handler.
							System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(FileName);
							System.Diagnostics.Process.Start(psi);
						}
						catch (Exception exc)
						{
							CExtraData.LogExceptionWriter(exc.ToString());
						}
					}


				}




	#endregion








}
