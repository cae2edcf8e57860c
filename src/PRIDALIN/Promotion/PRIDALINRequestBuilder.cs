using System.Security;
using System.Text;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// Builds the body of a web-service call: for XML, a SOAP envelope naming the method with one
	/// element per value, e.g. &lt;PackageID&gt;...&lt;/PackageID&gt;.
	/// </summary>
	public class PRIDALINRequestBuilder
	{
		public enum Format
		{
			XML
		}

		string method;
		StringBuilder values = new StringBuilder();

		/// <summary>
		/// XML is the only format.
		/// </summary>
		public PRIDALINRequestBuilder(Format format, string method)
		{
			this.method = method;
		}

		public void AddData(string key, string value)
		{
			values.Append("<" + key + ">" + SecurityElement.Escape(value) + "</" + key + ">");
		}

		public byte[] EncodeToBytes()
		{
			string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<" + method + " xmlns=\"http://tempuri.org/\">" + values + "</" + method + ">"
				+ "</soap:Body></soap:Envelope>";
			return Encoding.UTF8.GetBytes(body);
		}
	}
}
