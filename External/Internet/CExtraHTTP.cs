using System;
using System.IO;
using System.Net;
using System.Text;
using External.LocalMachine;

namespace External.Internet

{
    /// <summary>
    /// Class for sending HTTP POST/GET requests 
    /// </summary>
    public class CExtraHTTP
    {

        public string sVars = string.Empty;
        public string sPage = "";
        public CExtraHTTP(){}
        public CExtraHTTP(string sPage) { this.sPage = sPage; }


        public void AddVar(string sName, string sVal)
        {
            if (!sVars.Equals(string.Empty))
            {
                sVars += "&";
            }

            sVars += sName + "=" + sVal;
        }


        public void AddVarTop(string sName, string sVal)
        {
            sVars =  sName + "=" + sVal + "&" + sVars;
        }






        /// <summary>
        /// Send POST request to HTTP server.
        /// </summary>
        /// <returns>the HTML response from the web server.</returns>
        public string start_post()
        {
            return start_post(sPage, sVars);
        }

        public string start_post(string strPage, string strBuffer)
        {
			try
			{
				//Hebrew encoding because the target page supports only Hebrew
				byte[] byteArray = Encoding.GetEncoding("windows-1255").GetBytes(strBuffer);
				HttpWebRequest objWebRequestPost = (HttpWebRequest) HttpWebRequest.Create(strPage);
				objWebRequestPost.Method="POST";
				objWebRequestPost.ContentType = "application/x-www-form-urlencoded";
				objWebRequestPost.ContentLength = byteArray.Length;
				Stream objRequestStream = objWebRequestPost.GetRequestStream();
				objRequestStream.Write(byteArray, 0, byteArray.Length);
				objRequestStream.Close();

				HttpWebResponse objResponse = (HttpWebResponse) objWebRequestPost.GetResponse();
				Stream objResponseStream = objResponse.GetResponseStream();
				StreamReader objStreamReader = new StreamReader(objResponseStream);
				String strResult;
				strResult = objStreamReader.ReadToEnd();
				objResponse.Close();
				return strResult;
			}
			catch (Exception exc)
			{
				CExtraData.LogExceptionWriter(exc, false);
			}
			return string.Empty;
        }






        /// <summary>
        /// Send GET request to HTTP server.
        /// </summary>
        /// <returns>the HTML response from the web server.</returns>
        public string start_get()
        {
            return start_get(sPage, sVars);
        }
    
      



        /// <summary>
        /// Send GET request to HTTP server.
        /// </summary>
        /// <param name="strPage">HTTP server page url (string)</param>
        /// <param name="strVars">GET variables (string)</param>
        /// <returns>the HTML response from the web server.</returns>
        public string start_get(string strPage, string strVars)
        {
            HttpWebRequest objWebRequestGet = (HttpWebRequest)HttpWebRequest.Create(string.Format("{0}{1}" ,strPage , strVars));
            objWebRequestGet.Method = "GET";
            HttpWebResponse objResponse = (HttpWebResponse)objWebRequestGet.GetResponse();
            Stream objResponseStream = objResponse.GetResponseStream();
            StreamReader objStreamReader = new StreamReader(objResponseStream);
            
            string strResult = objStreamReader.ReadToEnd();
            objResponse.Close();
            return strResult;
        }



    }//end of class
}
