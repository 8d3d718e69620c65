/*
 * Loads the lobby table into DataList, keyed by ID, and can dump it as text. Each loader checks
 * the 0x13ea tag and a version of at least 1, reads an Int32 count, then calls ReadRecode once per
 * record. ReadRecode reads an ID, a name and a flag, then adds the record.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_LobbyMgr : GDS_ManagerReader
    {
        public GDS_LobbyMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            // Any version of 1 or more passes, and all of them are read with the same layout.
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        private void ReadRecode(BinaryReader Reader)
        {
            // A record is a 4-byte ID, a length-prefixed string and a 1-byte Boolean; ReadBoolean
            // treats any nonzero byte as true.
            GDS_Lobby item = new GDS_Lobby();
            item.ID = Reader.ReadInt32();
            item.InName = Reader.ReadString();
            item.IsDefault = Reader.ReadBoolean();
            // Nothing here enforces that only one record has IsDefault set.
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\Lobby.txt");
            writer.WriteLine("-------------------------------- Dump Table = Lobby -----------------------------------");
            foreach (KeyValuePair<int, GDS_Lobby> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        /// <summary>
        /// Filled only by ReadRecode and read by DumpTable.
        /// </summary>
        public Dictionary<int, GDS_Lobby> DataList = new Dictionary<int, GDS_Lobby>();
    }
}
