/*
 * Reads dialog records from a binary table, given as a file path or as bytes, into DataList keyed
 * by ID, and writes a text dump on request. Each loader checks the 5098 type code and a version of
 * at least 1, reads a 32-bit count, and calls ReadRecode that many times on the same reader. The
 * two loaders differ only in where the bytes come from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_DialogMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by the record's own ID. Links in NextDialogID are not resolved or checked here, so
        /// load order does not matter to them.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_Dialog> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Dialog>();
        
        public GDS_DialogMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            // A missing file throws here; File.Open with only a mode also asks for write access
            // and no sharing.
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
            
            // A count of zero or less leaves DataList unchanged; reading past the end throws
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
        /// Layout: int ID, 16-bit DialogType, int DialogActorID, length-prefixed DialogStr, int
        /// NextDialogID. That is 14 fixed bytes plus the string, so a 20-byte UTF-8 line makes a
        /// 35-byte record.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Dialog data = new GDS_ClientDefine.GDS_Dialog();
            
            data.ID = Reader.ReadInt32();
            // Casting to the enum accepts any 16-bit value, defined or not.
            data.DialogType = (GDE_DialogType)Reader.ReadInt16();
            data.DialogActorID = Reader.ReadInt32();
            data.DialogStr = Reader.ReadString();
            data.NextDialogID = Reader.ReadInt32();
            
            
            // A repeated ID throws ArgumentException.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites Dialog.txt in DumpBaseDir: a header line, then one GetDebugString line
            // per record.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\Dialog.txt");

            File.WriteLine("-------------------------------- Dump Table = Dialog -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Dialog> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
