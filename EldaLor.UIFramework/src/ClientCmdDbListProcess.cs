/*
 * Handles the RSPDBLIST (账套应答) reply on the client. RegCmd maps that command name to this
 * processor type. DoProcess then reads the current connection's first token as UTF-8 XML,
 * deserializes it into an InterDbList and raises the connection's reply event with that list.
 */
using System.Text;
using Blink.SocketLibrary;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 客户端解析账套列表命令
    /// </summary>
    public class ClientCmdDbListProcess : ClientCmdProcessorBase
    {
        public const string GETDBLIST = "GETDBLIST";
        public const string RSPDBLIST = "RSPDBLIST";

        public static void RegCmd()
        {
            ClientCmdHelper.RegisterCommand(ClientCmdDbListProcess.RSPDBLIST, "账套应答", typeof(ClientCmdDbListProcess));
        }

        public override void DoProcess()
        {
            ClientConnection con = CurrentCon;
            // If the reply carries no tokens, nothing is raised.
            if (con.tokenList.Count > 0)
            {
                // Only the first token is read, and any later tokens are ignored.
                string xmlStr = con.tokenList[0];
                XmlSerializer xs = new XmlSerializer(typeof(InterDbList));
                MemoryStream stream = new MemoryStream(UTF8Encoding.UTF8.GetBytes(xmlStr));
                object resultObj = xs.Deserialize(stream);
                stream.Close();
                if (resultObj != null && resultObj is InterDbList)
                {
                    InterDbList dbList = (InterDbList)resultObj;
                    if (CurrentCon != null)
                    {
                        CurrentCon.RaiseRspDbListEvent(dbList);
                    }
                }
            }
        }
    }
}
