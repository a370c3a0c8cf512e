/*
 * Wraps HTTP transfers for the program: fetching URLs to files or strings, and posting form fields
 * or a file to a server. Each method creates its own WebClient or HttpWebRequest, so nothing is
 * shared between calls. Most methods catch every exception, print its stack trace and report
 * failure by returning false or null. The Uri-based post instead rethrows a wrapped exception.
 * DownloadInfo pairs a URL with a target path so that several downloads can go through one
 * WebClient in order.
 */
using System;
using System.Net;
using System.IO;
using System.Web;
using System.Text;
using System.Security.Cryptography.X509Certificates;

namespace Common {
	public class DownloadInfo {
		public string Url;
		public string Filename;

		public DownloadInfo(string sUrl, string sFilename) {
			Url = sUrl;
			Filename = sFilename;
		}

	}
	internal class WebAccess {
		/// <summary>
		/// Wraps a single URL and path in a one-element array so it shares the batch logic below.
		/// </summary>
		public static bool Download(string sUrl, string sFilename) {
			DownloadInfo[] info = new DownloadInfo[1];
			info[0] = new DownloadInfo(sUrl, sFilename);
			return Download(info);
		}
		/// <summary>
		/// Downloads each entry in order with one WebClient and returns true only if every download
		/// finished.
		/// </summary>
		public static bool Download(DownloadInfo[] dlinfos) {
			WebClient wcl = new WebClient();
			int i = 0;
			try {
				for (i = 0; i < dlinfos.Length; i++) {
					wcl.DownloadFile(dlinfos[i].Url, dlinfos[i].Filename);
				}
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				Logger.Debug("Error URL=" + dlinfos[i].Url + " File=" + dlinfos[i].Filename);
				Logger.Error(ex);
				return false;
			} finally {
				if (wcl != null) {
					wcl.Dispose();
					wcl = null;
				}
			}
			return true;
		}
		/// <summary>
		/// Reads the whole response as text and writes it to sFilename, overwriting any existing
		/// file; both steps use enc, or StreamReader's and StreamWriter's defaults when enc is
		/// null.
		/// </summary>
		public static bool Download(string sUrl, string sFilename, System.Text.Encoding enc) {
			string sHTML = null;
			WebClient wcl = new WebClient();
			Stream stream = null;
			StreamReader reader = null;
			try {
				stream = wcl.OpenRead(sUrl);
				if (enc == null) {
					reader = new StreamReader(stream);
				} else {
					reader = new StreamReader(stream, enc);
				}
				sHTML = reader.ReadToEnd();
				if (enc == null) {
					StreamWriter sw = new StreamWriter(sFilename, false);
					// WriteLine puts a line terminator after the text, so the file ends with one
					// more newline than the response.
					sw.WriteLine(sHTML);
					sw.Close();
				} else {
					StreamWriter sw = new StreamWriter(sFilename, false, enc);
					sw.WriteLine(sHTML);
					sw.Close();
				}

				reader.Close();
				stream.Close();
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return false;
			} finally {
				if (reader != null) reader.Close();
				if (stream != null) stream.Close();
				if (wcl != null) wcl.Dispose();
			}
			return true;
		}
		/// <summary>
		/// Copies the raw response bytes without decoding; sMode null or "new" in any letter case
		/// creates or truncates the file, and any other value appends to it.
		/// </summary>
		public static bool Download(string sUrl, string sFilename, string sMode) {
			WebClient wcl = new WebClient();
			Stream stream = null;
			FileStream fs = null;
			try {
				stream = wcl.OpenRead(sUrl);
				fs = new FileStream(sFilename, (sMode == null || sMode.ToLower() == "new") ? FileMode.Create : FileMode.Append, FileAccess.Write);
				const int SIZE = 1024;
				Byte[] arry = new Byte[SIZE];
				int rsize = 0;
				while ((rsize = stream.Read(arry, 0, arry.Length)) > 0) {
					fs.Write(arry, 0, rsize);
				}
				fs.Close();
				stream.Close();
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return false;
			} finally {
				if (fs != null) fs.Close();
				if (stream != null) stream.Close();
				if (wcl != null) wcl.Dispose();
			}
			return true;
		}
		public static string GetContents(string sUrl, System.Text.Encoding enc) {
			string sHTML = null;
			WebClient wcl = new WebClient();
			try {
				Stream stream = wcl.OpenRead(sUrl);
				StreamReader reader = null;
				if (enc == null) {
					reader = new StreamReader(stream);
				} else {
					reader = new StreamReader(stream, enc);
				}
				sHTML = reader.ReadToEnd();
				reader.Close();
				stream.Close();
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return null;
			} finally {
				if (wcl != null) wcl.Dispose();
			}
			return sHTML;
		}

		/// <summary>
		/// Sends sParams as a URL-encoded form POST and returns the response body decoded as UTF-8,
		/// or null on failure.
		/// </summary>
		public static string GetContentPost(string sUrl, string[] sParams) {
			string sReturnHTML = null;
			Stream stream = null;
			StreamReader reader = null;
			try {
				// Build a string with all the params, properly encoded.

				string sParamString = "";
				for (int i = 0; i < sParams.Length; i++) {
					// name=value の名前と値をそれぞれエンコードする
					string[] aParam = sParams[i].Split(new char[] { '=' }, 2);
					// Splitting on the first '=' only lets a value contain '='; for example "q=a=b
					// c" gives name "q" and value "a=b c", sent as "q=a%3db+c", while an item with
					// no '=' is sent as its encoded name alone.
					sParamString += (sParamString == "" ? "" : "&") + HttpUtility.UrlEncode(aParam[0], Encoding.GetEncoding("shift_jis"))
						+ (aParam.Length > 1 ? "=" + HttpUtility.UrlEncode(aParam[1], Encoding.GetEncoding("shift_jis")) : "");
				}

				// Create a byte array of the params
				byte[] byteArray = Encoding.ASCII.GetBytes(sParamString);

				// Prepare web request...
				HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(sUrl);
				myRequest.Method = "POST";
				myRequest.Proxy = WebProxy.GetDefaultProxy();
				myRequest.ContentType = "application/x-www-form-urlencoded";
				// ContentLength must equal the bytes written to the request stream below; ASCII is
				// enough because UrlEncode leaves only ASCII characters.
				myRequest.ContentLength = byteArray.Length;

				myRequest.CookieContainer = new CookieContainer();

				// Send the params to the web server (as POST params)
				Stream newStream = myRequest.GetRequestStream();
				newStream.Write(byteArray, 0, byteArray.Length);
				newStream.Close();

				HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();

				stream = myResponse.GetResponseStream();
				reader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));
				sReturnHTML = reader.ReadToEnd();
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return null;
			} finally {
				if (reader != null) reader.Close();
				if (stream != null) stream.Close();
			}
			return sReturnHTML;
		}

		/// <summary>
		/// Builds a multipart/form-data body by hand: one part per name=value item, then the file
		/// under field name "userfile0", then the closing boundary. Names and values are inserted
		/// without escaping, and the response is decoded as UTF-8.
		/// </summary>
		public static string GetContentPost(string sUrl, string[] sParams, string sFilename) {
			string sReturnHTML = null;
			FileStream fs = null;
			// Prepare web request...
			try {
				string path = sFilename;
				string filename = Path.GetFileName(path);
				string url = sUrl;
				Encoding enc = Encoding.GetEncoding("utf-8");
				String boundary = Environment.TickCount.ToString();

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

				request.Method = "POST";
				request.ContentType = "multipart/form-data; boundary=" + boundary;

				string sHeaderContent = "";
				for (int i = 0; i < sParams.Length; i++) {
					string[] aParam = sParams[i].Split(new char[] { '=' }, 2);

					// Each part is followed by a boundary line, so together with the opening
					// boundary in the header there is one boundary before every part, including
					// the file part.
					sHeaderContent =
						sHeaderContent + "Content-Disposition: form-data; name=\"" + aParam[0] + "\"\r\n\r\n" +
																   (aParam.Length > 1 ? aParam[1] : "") + "\r\n";
					sHeaderContent = sHeaderContent + "--" + boundary + "\r\n";
				}
				String header =
					"--" + boundary + "\r\n" +
					sHeaderContent +
					"Content-Disposition: form-data; name=\"userfile0\"; filename=\"" + filename + "\"\r\n" +
					"Content-Type: application/octet-stream\r\n" +
					"Content-Transfer-Encoding: binary\r\n" +
					"\r\n";

				byte[] bHeader = enc.GetBytes(header);

				header = "\r\n--" + boundary + "--\r\n";
				byte[] bTrailer = enc.GetBytes(header);

				fs = new FileStream(path, FileMode.Open, FileAccess.Read);

				// ContentLength is set before the stream is opened and must match exactly: header
				// bytes plus the file's length plus trailer bytes.
				request.ContentLength =
					bHeader.Length +
					bTrailer.Length +
					fs.Length;

				Stream upStream = request.GetRequestStream();

				upStream.Write(bHeader, 0, bHeader.Length);

				byte[] buff = new byte[4096 + 36];

				int readSize = 0;
				while (true) {
					readSize = fs.Read(buff, 0, buff.Length);
					if (readSize == 0) break;
					upStream.Write(buff, 0, readSize);
				}
				fs.Close();

				upStream.Write(bTrailer, 0, bTrailer.Length);

				upStream.Close();
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				Stream downStream = response.GetResponseStream();
				StreamReader strm = new StreamReader(downStream, enc);

				sReturnHTML = strm.ReadToEnd();

				Console.WriteLine(sReturnHTML);
				strm.Close();
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return null;
			} finally {
				if (fs != null) fs.Close();
			}
			return sReturnHTML;
		}

		/// <summary>
		/// Lets WebClient build the upload of sFilename and decodes the returned bytes as UTF-8;
		/// returns null on failure.
		/// </summary>
		public static string GetContentPost(string sUrl, string sFilename) {
			WebClient wcli = new WebClient();
			try {
				byte[] bret = wcli.UploadFile(sUrl, "POST", sFilename);
				return Encoding.GetEncoding("utf-8").GetString(bret);
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return null;
			} finally {
				wcli.Dispose();
				wcli = null;
			}
		}

		/// <summary>
		/// Posts sParams joined with '&amp;' exactly as given, with no encoding, and saves the raw
		/// response to sFilename, replacing any existing file.
		/// </summary>
		public static void GetContentPost(Uri uri, string[] sParams, string sFilename) {
			Stream st = null;
			FileStream fsw = null;

			try {

				// sParams must hold at least one item; an empty array throws here and surfaces as
				// the wrapped exception below.
				string sParamString = sParams[0];
				for (int i = 1; i < sParams.Length; i++) {
					sParamString += "&" + sParams[i];
				}

				// Create a byte array of the params
				byte[] byteArray = Encoding.ASCII.GetBytes(sParamString);

				// Prepare web request...
				HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(uri.AbsoluteUri);
				myRequest.Method = "POST";
				myRequest.ContentType = "application/x-www-form-urlencoded";
				myRequest.ContentLength = byteArray.Length;
				myRequest.CookieContainer = new CookieContainer();

				// Send the params to the web server (as POST params)
				Stream newStream = myRequest.GetRequestStream();
				newStream.Write(byteArray, 0, byteArray.Length);
				newStream.Close();

				// Read the response from the web server.
				HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();

				st = myResponse.GetResponseStream();

				fsw = new FileStream(sFilename, FileMode.Create, FileAccess.Write);
				const int SIZE = 1024;
				Byte[] arry = new Byte[SIZE];
				int rsize = 0;
				while ((rsize = st.Read(arry, 0, arry.Length)) > 0) {
					fsw.Write(arry, 0, rsize);
				}
				fsw.Dispose();
				fsw = null;
				if (st != null) st.Close();
				st = null;
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				// Unlike the other methods this one rethrows, keeping the original exception as
				// the inner exception.
				throw new Exception("ダウンロードエラー", ex);
			} finally {
				if (fsw != null) fsw.Dispose();
				if (st != null) st.Close();
			}
		}
	}
}
