/*
 * Wraps an HTTP verb name in a small class, with shared GET and POST instances.
 */
namespace drataVio.core{
	public class HttpMethod
	{
		readonly string _name;
	    public HttpMethod(string name){
	        this._name = name;
	    }


	    public override string ToString()
	    {
	        return _name;
	    }

	    /// <summary>
	    /// Equality is by reference, so a new HttpMethod("GET") does not equal Get.
	    /// </summary>
	    public static readonly HttpMethod Get = new HttpMethod("GET");
	    public static readonly HttpMethod Post = new HttpMethod("POST");
 	}
}
