/*
 * Serializable snapshot of a stage: a name, a time in minutes, seconds and milliseconds, each
 * stage object's shape, material, pose and role, and each material's properties. Save fills the
 * arrays from the simulator and writes them with BinaryFormatter. Load clears the simulator and
 * rebuilds materials first, then the objects that refer to them by name. LoadTime and SaveTime
 * read or replace only the time and keep the rest of the file. Every read goes through
 * SaveDataBinder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using WindowsGame2.Materials;
using WindowsGame2.Objs;
using Microsoft.Xna.Framework;

namespace WindowsGame2.SaveDatas
{
    [Serializable()]
    public class SaveData
    {
        private string name;
        /// <summary>
        /// One entry per stage object, in StageObjs order.
        /// </summary>
        private SaveObj[] saveObj;
        private SaveMaterial[] saveMaterial;
        private int min;
        private int sec;
        private int mSec;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int MSec
        {
            get { return mSec; }
            set { mSec = value; }
        }
        public int Sec
        {
            get { return sec; }
            set { sec = value; }
        }
        public int Min
        {
            get { return min; }
            set { min = value; }
        }

        /// <summary>
        /// Copies only the three time fields from the file; all other fields of this instance stay
        /// as they were.
        /// </summary>
        public void LoadTime(string path)
        {
            SaveData loadSaveData;
            using (FileStream fs = new FileStream(path, FileMode.Open,  FileAccess.Read))
            {
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new SaveDataBinder();
                loadSaveData = (SaveData)f.Deserialize(fs);
            }

            min = loadSaveData.min;
            sec = loadSaveData.sec;
            mSec = loadSaveData.mSec;
        }

        /// <summary>
        /// Reads the file first so objects, materials and name carry over, then rewrites it with
        /// the new time. The reading stream is closed before FileMode.Create truncates the same
        /// path.
        /// </summary>
        public void SaveTime(string path, int min, int sec, int mSec)
        {
            SaveData saveData1;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new SaveDataBinder();
                saveData1 = (SaveData)f.Deserialize(fs);
            }

            saveObj = saveData1.saveObj;
            saveMaterial = saveData1.saveMaterial;
            name = saveData1.Name;
            this.min = min;
            this.sec = sec;
            this.mSec = mSec;

            //新しくセーブファイルを作成する
            using (FileStream fs2 = new FileStream(path,
                FileMode.Create,
                FileAccess.Write))
            {
                BinaryFormatter f2 = new BinaryFormatter();
                //オブジェクトのシリアル化
                f2.Serialize(fs2, this);
            }
        }

        public void Save(CustomPhysicsSimulator simulator, string path, string name)
        {
            this.name = name;
            // Arrays are sized to the current counts, so num stays in bounds as each loop visits
            // every element once.
            saveObj = new SaveObj[simulator.Objs.StageObjs.Count];
            saveMaterial = new SaveMaterial[simulator.Materials.Count];
            int num = 0;
            foreach (Obj obj in simulator.Objs.StageObjs)
            {
                // The last two arguments mark player and goal; the player check runs first, so an
                // object that is both is saved as player only.
                if (obj == simulator.Player.Obj)
                {
                    saveObj[num] = new SaveObj(obj.GetType().ToString(), obj.Material.Name, 
                        obj.Body.Position.X, obj.Body.Position.Y, 
                        obj.Width, obj.Height, obj.Body.Rotation, 
                        obj.Body.IsStatic, true, false);
                }
                else if (obj == simulator.Goal.Oval)
                {
                    saveObj[num] = new SaveObj(obj.GetType().ToString(), obj.Material.Name,
                        obj.Body.Position.X, obj.Body.Position.Y,
                        obj.Width, obj.Height, obj.Body.Rotation,
                        obj.Body.IsStatic, false, true);
                }
                else
                {
                    saveObj[num] = new SaveObj(obj.GetType().ToString(), obj.Material.Name,
                        obj.Body.Position.X, obj.Body.Position.Y,
                        obj.Width, obj.Height, obj.Body.Rotation,
                        obj.Body.IsStatic, false, false);
                }
                num++;
            }

            num = 0;
            foreach (Material material in simulator.Materials.Values)
            {
                // Colour is saved from the material's Color channels, 0 to 255 each; Load divides
                // them by 255 again.
                saveMaterial[num] = new SaveMaterial(material.Name, material.Mass, material.Color.R,
                    material.Color.G, material.Color.B, material.Color.A, material.Friction,
                    material.Repellent, material.IsKiller);
                num++;
            }
            

            //オブジェクトを保存するためのFileStreamを作成する
            using (FileStream fs = new FileStream(path,
                FileMode.Create,
                FileAccess.Write))
            {
                BinaryFormatter f = new BinaryFormatter();
                //オブジェクトのシリアル化
                f.Serialize(fs, this);
                fs.Close();
            }
        }

        public void Load(CustomPhysicsSimulator simulator,string path,ScreenManager screenManager)
        {
            // Objects and materials are cleared before the file is read, so if reading throws, the
            // simulator is left empty.
            simulator.Objs.Clear();
            simulator.Materials.Clear();

            //ファイルを開く
            SaveData loadSaveData;
            using (FileStream fs = new FileStream(path, FileMode.Open,  FileAccess.Read))
            {
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new SaveDataBinder();
                loadSaveData = (SaveData)f.Deserialize(fs);
            }

            saveObj = loadSaveData.saveObj;
            saveMaterial = loadSaveData.saveMaterial;

            //マテリアルの生成
            foreach (SaveMaterial material in saveMaterial)
            {
                // Null entries are skipped.
                if (material != null)
                {
                    // Stored 0–255 channels are divided by 255, so a saved 255 becomes 1 and 128
                    // about 0.502.
                    simulator.Materials.Add(material.Name, new Material(material.Name, material.Mass,
                        material.R / 255, material.G / 255,
                        material.B / 255, material.A / 255,
                        material.Friction, material.Repellent, material.IsKiller));
                }
            }

            //objの生成
            Rect Rect;
            Oval Oval;
            foreach (SaveObj sObj in saveObj)
            {
                // Shape is the full type name Save wrote with GetType().ToString(); any other name
                // is skipped without error. Each object's material must already be in Materials
                // from the loop above.
                switch (sObj.Shape)
                {
                    case "WindowsGame2.Objs.Rect":
                        Rect = new Rect(new Vector2(sObj.X, sObj.Y), sObj.Width,
                            sObj.Height, TextureManager.Instanse().Rect,
                            simulator.Materials[sObj.Material], simulator, ObjList.ObjType.Stage);
                        // Static flag and rotation are applied after construction, overriding what
                        // the constructor set.
                        Rect.Body.IsStatic = sObj.IsStatic;
                        Rect.Body.Rotation = sObj.Rotate;

                        break;
                    case "WindowsGame2.Objs.Oval":
                        Oval = new Oval(new Vector2(sObj.X, sObj.Y), sObj.Width,
                            sObj.Height, TextureManager.Instanse().Oval,
                            simulator.Materials[sObj.Material], simulator, ObjList.ObjType.Stage);
                        Oval.Body.IsStatic = sObj.IsStatic;
                        Oval.Body.Rotation = sObj.Rotate;
                        // Only ovals can become the player or the goal; if several are flagged,
                        // the last one read wins.
                        if (sObj.IsPlayer)
                        {
                            simulator.Player = new Player(Oval, simulator, screenManager);
                        }
                        if (sObj.IsGoal)
                        {
                            simulator.Goal = new Goal(Oval, simulator);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Resolves each type name in the save file against this assembly only, ignoring the
        /// recorded assembly name, and throws SerializationException for any name it cannot find
        /// there.
        /// </summary>
        internal sealed class SaveDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = typeof(SaveData).Assembly.GetType(typeName);
                if (type == null)
                {
                    throw new SerializationException("Unexpected type in save data: " + typeName);
                }
                return type;
            }
        }
    }
}
