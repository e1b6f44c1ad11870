/*
 * Base class of game objects, pairing a Farseer body and geom with the texture, size, colour and
 * material used to draw and simulate them. Each constructor stores the drawing data and registers
 * the object in its simulator's ObjList under the given type, and also in Killers when its
 * material kills. Body and geom are not created here and must be assigned through their properties
 * before Material is set or Draw is called. Setting Material pushes restitution, friction, mass
 * and colour into the physics objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

using WindowsGame2.Materials;

namespace WindowsGame2.Objs
{
    /// <summary>
    /// すべてのオブジェは、自由に動くものでも、
    /// 基本的にはObjから継承して作る。
    /// </summary>
    public abstract class Obj
    {
        /// <summary>
        /// シュミレーター
        /// </summary>
        private CustomPhysicsSimulator simulator;
        /// <summary>
        /// シュミレーター
        /// </summary>
        public CustomPhysicsSimulator Simulator
        {
            get { return simulator; }
            set { simulator = value; }
        }

        /// <summary>
        /// オブジェタイプ
        /// </summary>
        private ObjList.ObjType objType;

        /// <summary>
        /// Geom
        /// </summary>
        private Geom geom;
        /// <summary>
        /// Geom
        /// </summary>
        public Geom Geom
        {
            get { return geom; }
            set { geom = value; }
        }

        /// <summary>
        /// 画像などの幅
        /// </summary>
        private int width;
        /// <summary>
        /// 画像などの幅
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// 画像などの高さ
        /// </summary>
        private int height;
        /// <summary>
        /// 画像などの高さ
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// body
        /// </summary>
        private Body body;
        /// <summary>
        /// body
        /// </summary>
        public Body Body
        {
            get { return body; }
            set { body = value; }
        }

        /// <summary>
        /// 画像データ
        /// </summary>
        private Texture2D texture;
        /// <summary>
        /// 画像データ
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// 描画するときの色
        /// </summary>
        private Color color;
        /// <summary>
        /// 描画するときの色
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// マテリアル
        /// </summary>
        private Material material;
        /// <summary>
        /// マテリアル
        /// </summary>
        public Material Material
        {
            get { return material; }
            set {
                // The setter writes to geom, body and Simulator without checks, so all three must
                // already be set.
                material = value;
                // Repellent becomes the geom's restitution and Friction its friction coefficient.
                geom.RestitutionCoefficient = value.Repellent;
                geom.FrictionCoefficient = value.Friction;
                body.Mass = value.Mass;
                // Assigning Color here overrides any colour set before, so Draw uses the
                // material's colour.
                Color = value.Color;
                // An object that its constructor or an earlier change listed as a killer is not
                // listed again.
                if (material.IsKiller && !Simulator.Killers.Contains(this))
                {
                    Simulator.Killers.Add(this);
                }
            }
        }

        public Obj(Vector2 position, int width, int height, int mass, Texture2D texture, Color color, CustomPhysicsSimulator simulator, ObjList.ObjType objType)
        {
            this.simulator = simulator;
            this.width = width;
            this.height = height;

            this.texture = texture;
            this.color = color;
            // The object is listed in the simulator before any subclass can create its body and
            // geom.
            simulator.Objs.Add(this, objType);
        }

        public Obj(Vector2 position, int width, int height, Texture2D texture, Material material, CustomPhysicsSimulator simulator, ObjList.ObjType objType)
        {
            this.simulator = simulator;
            this.width = width;
            this.height = height;

            this.texture = texture;

            // The colour comes from the material, but the material field is set directly.
            // Restitution, friction and mass are therefore not applied to any body or geom here; a
            // later assignment to Material does that.
            this.color = material.Color;

            this.material = material;
            this.objType = objType;
            // Both branches add the object to Objs; only the killer branch also lists it in
            // Killers, which Remove later undoes.
            if (material.IsKiller) {
                simulator.Killers.Add(this);
                simulator.Objs.Add(this, objType);
            }
            else
                simulator.Objs.Add(this, objType);
        }


        /// <summary>
        /// 描画検索を入力してその方向を向きながら描画してくれます。
        /// カメラにも対応しています。
        /// </summary>
        /// <param name="sprite">スプライトバッチ</param>
        /// <param name="effects">スプライトエフェクト</param>
        /// <param name="layerdepth">描画優先度</param>
        /// <param name="camera">カメラ</param>
        public void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth, Camera camera)
        {
           
            // The destination rectangle starts at the body position plus camera.Position, so a
            // body at (100,200) with the camera at (-50,0) is drawn at (50,200), Width by Height
            // in size. With a destination rectangle, the origin is in texture pixels: texel
            // (150,150) is placed on that point and the rotation turns around it.
            sprite.Draw(
                Texture,
                new Rectangle((int)(Body.Position.X + camera.Position.X), (int)(Body.Position.Y + camera.Position.Y), Width, Height),
                null,
                Color,
                Body.Rotation,
                new Vector2(150, 150),
                effects,
                layerdepth
                );
        }

        /// <summary>
        /// 描画検索を入力してその方向を向きながら描画してくれます。
        /// </summary>
        /// <param name="sprite">スプライトバッチ</param>
        /// <param name="effects">スプライトエフェクト</param>
        /// <param name="layerdepth">描画優先度</param>
        public void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // The same drawing without a camera, so world coordinates are used as screen
            // coordinates.
            sprite.Draw(
                Texture,
                new Rectangle((int)Body.Position.X, (int)Body.Position.Y, Width, Height),
                null,
                Color,
                Body.Rotation,
                new Vector2(150, 150),
                effects,
                layerdepth
                );
        }
    }
}
