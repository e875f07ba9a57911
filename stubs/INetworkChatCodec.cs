// Stand-in for INetworkChatCodec from the NAudio network chat sample, which no package serves:
// only the member that MainTRXForm calls.
namespace TrxAndroidServer
{
    interface INetworkChatCodec
    {
        byte[] Encode(byte[] data, int offset, int length);
    }
}
