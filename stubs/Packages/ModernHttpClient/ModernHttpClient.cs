// Stand-in of the ModernHttpClient package: its message handler, here the platform's own HTTP handler.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
