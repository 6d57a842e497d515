/*
 * Constructor that stores the given URL on the request.
 */
namespace ObtaTor
{
    public partial class NordeFenWebRequest
    {
        public NordeFenWebRequest(string url)
        {
            Url = url;
        }
    }
}
