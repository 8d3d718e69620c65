/*
 * Reads the actor table from a file path or a byte array into DataList, keyed by ID, and can dump
 * every loaded row as text. Each loader validates an 8-byte header: a 16-bit mark equal to 5098, a
 * 16-bit version of at least 1, and a 32-bit row count. It then calls ReadRecode once per row, so
 * the row layout is defined in one place. DataList is shared by both loaders and is never cleared,
 * so repeated loads accumulate rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ActorMgr : GDS_ManagerReader
    {
        public Dictionary<Int32, GDS_Actor> DataList = new Dictionary<Int32, GDS_Actor>();

        public GDS_ActorMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            // File.Open with only a mode asks for read/write access and no sharing. The file must
            // therefore exist, be writable, and not be open in another process.
            FileStream file_stream = File.Open(DataFilePath, FileMode.Open);
            BinaryReader Reader = new BinaryReader(file_stream);

            int DataMark = Reader.ReadInt16();
            if (DataMark != 5098) { throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다."); }

            int DataVersion = Reader.ReadInt16();
            if (DataVersion < 1) { throw new NotMatchedVersionException("데이터 버젼이 낮습니다"); }

            // Zero or a negative count reads no rows. A count beyond the data present throws
            // EndOfStreamException mid-row.
            int DataCount = Reader.ReadInt32();
            for (int i = 0; i < DataCount; i++)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader Reader = new BinaryReader(stream);

            int DataMark = Reader.ReadInt16();
            if (DataMark != 5098) { throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다."); }

            int DataVersion = Reader.ReadInt16();
            if (DataVersion < 1) { throw new NotMatchedVersionException("데이터 버젼이 낮습니다"); }

            int DataCount = Reader.ReadInt32();
            for (int i = 0; i < DataCount; i++)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }


        private void ReadRecode(BinaryReader Reader)
        {
            GDS_Actor NewData = new GDS_Actor();

            // The read order below is the byte layout and must match the writer field for field.
            // The fixed-size parts come to 215 bytes: twenty-five Int32s (100), three Int16 enum
            // codes (6), twenty-six floats (104) and five booleans (5). Four length-prefixed
            // strings are added to that.
            NewData.ID= Reader.ReadInt32();
            // ReadString takes a 7-bit-encoded length prefix and then that many UTF-8 bytes. A
            // five-letter ASCII name therefore occupies 6 bytes.
            NewData.InName= Reader.ReadString();
            // Casting the Int16 to an enum does not check that the value is defined, so an unknown
            // code is stored rather than rejected.
            NewData.ClassType = (GDE_ActorClass)Reader.ReadInt16();
            NewData.ActorMaterialType = (GDE_ActorMaterialType)Reader.ReadInt16();
            NewData.ElementType = (GDE_ActorElement)Reader.ReadInt16();
            NewData.Grade= Reader.ReadInt32();
            NewData.BaseGrade= Reader.ReadInt32();
            NewData.LevelMax= Reader.ReadInt32();
            NewData.ExpTable= Reader.ReadInt32();
            NewData.CombineExp= Reader.ReadInt32();
            NewData.CombinePrice= Reader.ReadInt32();
            NewData.PromotePrice= Reader.ReadInt32();
            NewData.AwakePrice= Reader.ReadInt32();
            NewData.AwakeProb= Reader.ReadInt32();
            NewData.SellPrice= Reader.ReadInt32();
            // ReadBoolean consumes one byte, and any non-zero byte reads as true.
            NewData.NoMove= Reader.ReadBoolean();
            NewData.NoStruck= Reader.ReadBoolean();
            NewData.ImmuneForceMove= Reader.ReadBoolean();
            NewData.ImmuneCC= Reader.ReadBoolean();
            // Each ReadSingle consumes a 4-byte IEEE 754 float.
            NewData.AttackRange= Reader.ReadSingle();
            NewData.AttackSpeed= Reader.ReadSingle();
            NewData.MoveSpeed= Reader.ReadSingle();
            NewData.BaseStrenth= Reader.ReadSingle();
            NewData.IncStrenth= Reader.ReadSingle();
            NewData.BaseAgility= Reader.ReadSingle();
            NewData.IncAgility= Reader.ReadSingle();
            NewData.BaseInteligence= Reader.ReadSingle();
            NewData.IncInteligence= Reader.ReadSingle();
            NewData.BaseStamina= Reader.ReadSingle();
            NewData.IncStamina= Reader.ReadSingle();
            NewData.BaseDefense= Reader.ReadSingle();
            NewData.IncDefense= Reader.ReadSingle();
            NewData.BaseResist= Reader.ReadSingle();
            NewData.IncResist= Reader.ReadSingle();
            NewData.BaseCriticalDamage= Reader.ReadSingle();
            NewData.BaseHit= Reader.ReadSingle();
            NewData.BaseDodge= Reader.ReadSingle();
            NewData.TransIncStrenth= Reader.ReadSingle();
            NewData.TransIncAgility= Reader.ReadSingle();
            NewData.TransIncInteligence= Reader.ReadSingle();
            NewData.TransIncStamina= Reader.ReadSingle();
            NewData.TransIncDefense= Reader.ReadSingle();
            NewData.TransIncResist= Reader.ReadSingle();
            NewData.TransSkill= Reader.ReadInt32();
            NewData.Skill1= Reader.ReadInt32();
            NewData.Skill2= Reader.ReadInt32();
            NewData.Skill3= Reader.ReadInt32();
            NewData.Skill4= Reader.ReadInt32();
            NewData.Skill5= Reader.ReadInt32();
            NewData.AwakeSkill1= Reader.ReadInt32();
            NewData.AwakeSkill2= Reader.ReadInt32();
            NewData.AwakeSkill3= Reader.ReadInt32();
            NewData.AwakeSkill4= Reader.ReadInt32();
            NewData.AwakeSkill5= Reader.ReadInt32();
            NewData.NextGradeActor= Reader.ReadInt32();
            // Bundle, Model and IconPath are length-prefixed strings, so the offsets of everything
            // after them depend on their lengths.
            NewData.Bundle= Reader.ReadString();
            NewData.Model= Reader.ReadString();
            NewData.ModelScale= Reader.ReadSingle();
            NewData.ActorRadius= Reader.ReadSingle();
            NewData.IconPath= Reader.ReadString();
            NewData.AwakeEffect= Reader.ReadInt32();
            NewData.LeaderSkill= Reader.ReadInt32();
            // The final field of a row. Reading one byte too few or too many here shifts every
            // following row.
            NewData.IsAncientGod = Reader.ReadBoolean();

            // Keyed by ID, and Add throws ArgumentException if that ID is already present.
            DataList.Add(NewData.ID, NewData);
        }


        public void DumpTable(string DumpBaseDir)
        {
            // Creates or overwrites Actor.txt in the given folder, one GetDebugString line per
            // row.
            StreamWriter DumpFile = new StreamWriter(DumpBaseDir + "\\" + "Actor" + ".txt");
            DumpFile.WriteLine("-------------------------------- Dump Table = Actor" + " -----------------------------------");

            foreach (KeyValuePair<Int32, GDS_Actor> Data1 in DataList)
            {
                DumpFile.WriteLine(Data1.Value.GetDebugString());
            }

            DumpFile.Close();
        }
    }
}
