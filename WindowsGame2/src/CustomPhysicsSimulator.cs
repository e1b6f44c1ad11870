/*
 * Extends the Farseer simulator with the game's own records: the player, the single goal,
 * materials by name, created springs, an object list split by type and the killer objects. Objects
 * register themselves when constructed. Remove undoes that registration and takes their body and
 * geom out of the physics world. The draw helpers walk the object and spring lists with a camera
 * offset.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;


using WindowsGame2.Objs;


namespace WindowsGame2
{
    /// <summary>
    /// カスタマイズしたシュミレータークラス
    /// FarSeerの物理エンジンにプラスして
    /// マテリアルデータとオブジェなどのデータを持つ。
    /// </summary>
    public class CustomPhysicsSimulator : PhysicsSimulator, ICloneable
    {
        /// <summary>
        /// ゲーム画面にプレイヤーを出現させて
        /// 操作できるようにする。
        /// </summary>
        private Player player;
        public Player Player
        {
            get { return player; }
            set { player = value; }
        }
       

        /// <summary>
        /// マテリアルデータディクショナリー
        /// </summary>
        private Dictionary<string, Materials.Material> materials = new Dictionary<string, Materials.Material>();

        /// <summary>
        /// マテリアルデータディクショナリー
        /// </summary>
        public Dictionary<string, Materials.Material> Materials
        {
            get { return materials; }
            set { materials = value; }
        }

        /// <summary>
        /// ゲーム画面でゲームを一時停止する
        /// </summary>
        private bool isStop;

        /// <summary>
        /// ゲーム画面でゲームを一時停止する
        /// </summary>
        public bool IsStop
        {
            get { return isStop; }
            set { isStop = value; }
        }


        /// <summary>
        /// 生成したスプリングを保持する
        /// </summary>
        private List<CustomSpring> springs = new List<CustomSpring>();

        /// <summary>
        /// 生成したスプリングを保持する
        /// </summary>
        public List<CustomSpring> Springs
        {
            // The Delete cursor iterates this list and removes from it during its Update.
            get { return springs; }
            set { springs = value; }
        }

        /// <summary>
        /// 生成したオブジェなどを保持するリスト
        /// </summary>
        private ObjList objs = new ObjList();

        /// <summary>
        /// 生成したオブジェなどを保持するリスト
        /// </summary>
        public ObjList Objs
        {
            get { return objs; }
            set { objs = value; }
        }

        /// <summary>
        /// 生成したオブジェなどを保持する
        /// </summary>
        private List<Obj> killers = new List<Obj>();

        /// <summary>
        /// 生成したオブジェなどを保持する
        /// </summary>
        public List<Obj> Killers
        {
            // Obj adds itself here when its material is a killer; Remove takes it out only if its
            // current material is still a killer.
            get { return killers; }
            set { killers = value; }
        }

        /// <summary>
        /// シュミレーターで唯一のゴールオブジェを保持している。
        /// </summary>
        private Objs.Goal goal;
        /// <summary>
        /// シュミレーターで唯一のゴールオブジェを保持している。
        /// </summary>
        public Objs.Goal Goal
        {
            get { return goal; }
            set { goal = value; }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="vector"></param>
        public CustomPhysicsSimulator(Vector2 vector)
            : base(vector)
        {
        }
        
        /// <summary>
        /// 生成物などをシュミレータから削除する
        /// </summary>
        /// <param name="o"></param>
        /// <param name="objType"></param>
        public void Remove(Obj o,ObjList.ObjType objType)
        {
            // The object leaves the typed object list and the killer list first, then its geom and
            // body leave the physics simulation.
            objs.Remove(o, objType);
            // An object without a material is never added to Killers, so the killer check is
            // skipped for it.
            if (o.Material != null)
                if(o.Material.IsKiller)
                    Killers.Remove(o);

            base.Remove(o.Geom);
            base.Remove(o.Body);
        }
        
        /// <summary>
        /// 生成物を描画する
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="effects"></param>
        /// <param name="layerdepth"></param>
        /// <param name="camera"></param>
        public void ObjsDraw(SpriteBatch sprite, SpriteEffects effects,float layerdepth, Camera camera)
        {
            // Draws every object in the ObjList in enumeration order, passing the camera so each
            // object adds its offset.
            foreach (Obj obj in objs)
            {
                obj.Draw(sprite, effects, layerdepth, camera);
            }
        }

        /// <summary>
        /// 生成したスプリングを描画する
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="effects"></param>
        /// <param name="layerdepth"></param>
        /// <param name="camera"></param>
        public void SpringsDraw(SpriteBatch sprite, SpriteEffects effects, float layerdepth, Camera camera)
        {
            // Each CustomSpring draws itself; springs removed by the eraser are already gone from
            // this list.
            foreach (CustomSpring spring in Springs)
            {
                spring.Draw(sprite, effects, layerdepth, camera);
            }
        }

        public object Clone()
        {
            // A shallow copy: the clone shares this instance's player, goal, material dictionary
            // and lists, so changes made through one show in the other.
            return MemberwiseClone();
        }

    }
}
