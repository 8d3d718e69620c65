/*
 * Reads preset records, each an object type, ID and value, from a binary table into DataList keyed
 * by ID, and can dump them as text. The file and memory loaders check the same header, type 5098
 * and a version of at least 1, then read a record count and call ReadRecode that many times on one
 * reader. Every record is 14 bytes, so a table of n records is 8 + 14·n bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_PresetMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Never cleared, so reloading the same IDs throws on Dictionary.Add.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_Preset> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Preset>();
        
        public GDS_PresetMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            // File.Open with just a mode requests read and write access and no sharing; a missing
            // path throws FileNotFoundException.
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            // Zero or negative counts add nothing; reading beyond the end throws
            // EndOfStreamException.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader Reader = new BinaryReader(stream);
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        /// <summary>
        /// Layout: int ID, 16-bit ObjectType, int ObjectID, int ObjectValue, 14 bytes in all. For
        /// example, 5 records make a 78-byte table.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Preset data = new GDS_ClientDefine.GDS_Preset();
            
            data.ID = Reader.ReadInt32();
            // The type is read into GDE_RewardType; the cast does not check that the value is
            // defined.
            data.ObjectType = (GDE_RewardType)Reader.ReadInt16();
            data.ObjectID = Reader.ReadInt32();
            data.ObjectValue = Reader.ReadInt32();
            
            
            // Throws ArgumentException on a repeated ID.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Replaces Preset.txt under DumpBaseDir with a header and one GetDebugString line per
            // record.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\Preset.txt");

            File.WriteLine("-------------------------------- Dump Table = Preset -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Preset> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
