/*
 * Declares a late-bound COM interface with only a few request members; because it is
 * IDispatch-based, each call is dispatched by its DispId, so those numbers, not the member order,
 * pick the COM member.
 */
using System.Runtime.InteropServices;

namespace Evraro.Tools
{
    /// <summary>
    /// COM 对象 Microsoft.XMLHTTP 的接口(只声明用到的成员)
    /// </summary>
    [ComImport]
    [Guid("ED8C108D-4349-11D2-91A4-00C04F7969E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IXMLHttpRequest
    {
        [DispId(1)]
        void open(string bstrMethod, string bstrUrl, object varAsync, object bstrUser, object bstrPassword);

        [DispId(2)]
        void setRequestHeader(string bstrHeader, string bstrValue);

        [DispId(4)]
        string getAllResponseHeaders();

        [DispId(5)]
        void send(object varBody);

        [DispId(13)]
        int readyState { get; }
    }
}
