/*
 * Holds the game's textures and sprite fonts in one shared instance, so any screen can fetch them
 * through Instanse. The first call to Instanse creates the instance, and every field stays null
 * until LoadTexture runs with a ContentManager. LoadTexture loads each asset by its content name
 * and then builds the Number array from the ten digit textures. Screens such as the edit menu read
 * properties like Btntest, Rect and Point when they are built or drawn, so LoadTexture has to run
 * before that. Every property is a plain get/set over its backing field and can be replaced later.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2
{
    public class TextureManager
    {
        /// <summary>
        /// Three sprite fonts: font, font2 and font3 are loaded from DefaultFont, SpriteFont1 and
        /// SpriteFont2 and are exposed as Font, Font2 and Font3.
        /// </summary>
        private SpriteFont font2;
        public SpriteFont Font3
        {
            get { return font3; }
            set { font3 = value; }
        }
        private SpriteFont font3;

        public SpriteFont Font2
        {
            get { return font2; }
            set { font2 = value; }
        }
        private SpriteFont font;
        /// <summary>
        /// The single shared instance; Instanse creates it, and nothing here ever resets it.
        /// </summary>
        private static TextureManager textureManager;
        private Texture2D open;
        private Texture2D clench;
        private Texture2D point;
        private Texture2D spring;
        private Texture2D oval;
        private Texture2D rect;
        private Texture2D _catch;
        private Texture2D createOval;
        private Texture2D createRect;
        private Texture2D createSpring;
        private Texture2D changeMaterial;
        private Texture2D driver;
        private Texture2D chare;
        private Texture2D changePlayer;
        private Texture2D eraser;
        private Texture2D title;
        private Texture2D pen;
        private Texture2D penFrame;
        private Texture2D timeFrame;
        /// <summary>
        /// Digit textures 0 to 9 plus the colon, loaded from the Timer content folder; LoadTexture
        /// also gathers the ten digits into number.
        /// </summary>
        private Texture2D zero;
        private Texture2D one;
        private Texture2D two;
        private Texture2D three;
        private Texture2D four;
        private Texture2D five;
        private Texture2D six;
        private Texture2D seven;
        private Texture2D eight;
        private Texture2D nine;
        private Texture2D colon;
        private Texture2D screw;
        private Texture2D stageClear;
        private Texture2D gameOver;
        /// <summary>
        /// Button textures used by the menus. Several load from content names that differ from the
        /// field name, for example btnload comes from LOAD and btnmate from btnMATE.
        /// </summary>
        private Texture2D btnedit;

        private Texture2D btngame;
        private Texture2D btnload;
        private Texture2D btnsave;
        private Texture2D btnsim;
        private Texture2D btntest;
        private Texture2D btnmate;
        private Texture2D goal;
        private Texture2D btntitle;
        private Texture2D btnretry;
        private Texture2D mnubottom;
        private Texture2D btnuser;
        private Texture2D btnArcade;
        private Texture2D btnArrow;
        private Texture2D btnLArrow;
        private Texture2D btnStage;

        /// <summary>
        /// The first call constructs the instance and every later call returns that same one. The
        /// constructor is private, so this is the only way to get a TextureManager, and the
        /// instance it returns stays empty until LoadTexture is called on it.
        /// </summary>
        public static TextureManager Instanse()
        {
            if (textureManager == null)
            {
                textureManager = new TextureManager();
            }
            return textureManager;
        }

        /// <summary>
        /// Private, so no instance can be made outside Instanse; it loads nothing itself.
        /// </summary>
        private TextureManager()
        {

        }

        public SpriteFont Font
        {
            get { return font; }
            set { font = value; }
        }

        public Texture2D BtnStage
        {
            get { return btnStage; }
            set { btnStage = value; }
        }

        public Texture2D BtnLArrow
        {
            get { return btnLArrow; }
            set { btnLArrow = value; }
        }

        public Texture2D BtnArrow
        {
            get { return btnArrow; }
            set { btnArrow = value; }
        }
        
        public Texture2D BtnArcade
        {
            get { return btnArcade; }
            set { btnArcade = value; }
        }

        /// <summary>
        /// Digit textures indexed by value, filled at the end of LoadTexture: number[0] is Zero and
        /// number[9] is Nine, so digit d is drawn with Number[d], for example Number[7] for a 7.
        /// </summary>
        private Texture2D[] number;

        public Texture2D Btnuser
        {
            get { return btnuser; }
            set { btnuser = value; }
        }

        public Texture2D Mnubottom
        {
            get { return mnubottom; }
            set { mnubottom = value; }
        }

        public Texture2D Btnretry
        {
            get { return btnretry; }
            set { btnretry = value; }
        }

        public Texture2D Btntitle
        {
            get { return btntitle; }
            set { btntitle = value; }
        }

        public Texture2D Goal
        {
            get { return goal; }
            set { goal = value; }
        }

        public Texture2D Btnmate
        {
            get { return btnmate; }
            set { btnmate = value; }
        }

        public Texture2D Btntest
        {
            get { return btntest; }
            set { btntest = value; }
        }

        public Texture2D Btnsim
        {
            get { return btnsim; }
            set { btnsim = value; }
        }

        public Texture2D Btnsave
        {
            get { return btnsave; }
            set { btnsave = value; }
        }

        public Texture2D Btnload
        {
            get { return btnload; }
            set { btnload = value; }
        }

        public Texture2D Btngame
        {
            get { return btngame; }
            set { btngame = value; }
        }

        public Texture2D Btnedit
        {
            get { return btnedit; }
            set { btnedit = value; }
        }

        public Texture2D GameOver
        {
            get { return gameOver; }
            set { gameOver = value; }
        }

        public Texture2D StageClear
        {
            get { return stageClear; }
            set { stageClear = value; }
        }
        public Texture2D Screw
        {
            get { return screw; }
            set { screw = value; }
        }

        public Texture2D Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        public Texture2D ChangeMaterial
        {
            get { return changeMaterial; }
            set { changeMaterial = value; }
        }

        public Texture2D Colon
        {
            get { return colon; }
            set { colon = value; }
        }

        public Texture2D Nine
        {
            get { return nine; }
            set { nine = value; }
        }

        public Texture2D Eight
        {
            get { return eight; }
            set { eight = value; }
        }

        public Texture2D Seven
        {
            get { return seven; }
            set { seven = value; }
        }

        public Texture2D Six
        {
            get { return six; }
            set { six = value; }
        }

        public Texture2D Five
        {
            get { return five; }
            set { five = value; }
        }

        public Texture2D Four
        {
            get { return four; }
            set { four = value; }
        }

        public Texture2D Three
        {
            get { return three; }
            set { three = value; }
        }

        public Texture2D Two
        {
            get { return two; }
            set { two = value; }
        }

        public Texture2D One
        {
            get { return one; }
            set { one = value; }
        }

        public Texture2D Zero
        {
            get { return zero; }
            set { zero = value; }
        }

        public Texture2D PenFrame
        {
            get { return penFrame; }
            set { penFrame = value; }
        }

        public Texture2D TimeFrame
        {
            get { return timeFrame; }
            set { timeFrame = value; }
        }


        public Texture2D Pen
        {
            get { return pen; }
            set { pen = value; }
        }

        public Texture2D Title
        {
            get { return title; }
            set { title = value; }
        }

        public Texture2D Eraser
        {
            get { return eraser; }
            set { eraser = value; }
        }

        public Texture2D ChangePlayer
        {
            get { return changePlayer; }
            set { changePlayer = value; }
        }

        public Texture2D Chare
        {
            get { return chare; }
            set { chare = value; }
        }

        public Texture2D CreateSpring
        {
            get { return createSpring; }
            set { createSpring = value; }
        }

        public Texture2D CreateRect
        {
            get { return createRect; }
            set { createRect = value; }
        }

        public Texture2D CreateOval
        {
            get { return createOval; }
            set { createOval = value; }
        }

        public Texture2D Catch
        {
            get { return _catch; }
            set { _catch = value; }
        }

        /// <summary>
        /// The edit menu uses this as a fill texture, stretching it over screen-sized rectangles
        /// and tinting it with a colour.
        /// </summary>
        public Texture2D Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        public Texture2D Oval
        {
            get { return oval; }
            set { oval = value; }
        }

        public Texture2D Spring
        {
            get { return spring; }
            set { spring = value; }
        }

        /// <summary>
        /// The edit menu draws this at the mouse position as a 40x40 cursor.
        /// </summary>
        public Texture2D Point
        {
            get { return point; }
            set { point = value; }
        }

        public Texture2D Clench
        {
            get { return clench; }
            set { clench = value; }
        }

        public Texture2D Open
        {
            get { return open; }
            set { open = value; }
        }

        /// <summary>
        /// Assigning Zero through Nine after LoadTexture does not change this array, because it
        /// holds the references taken when it was built; assigning Number replaces the whole array.
        /// </summary>
        public Texture2D[] Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Call this with a working ContentManager before any property is read for drawing. Each
        /// Load looks up an asset by content name relative to the manager's root directory. If an
        /// asset is missing, Load throws, and every asset after it in this method stays null. Some
        /// lines assign through properties and others assign backing fields directly; both do the
        /// same here because the setters only store the value.
        /// </summary>
        public void LoadTexture(ContentManager content)
        {
            Oval = content.Load<Texture2D>("Oval");
            Rect = content.Load<Texture2D>("Rect");
            Open = content.Load<Texture2D>("Open");
            Chare = content.Load<Texture2D>("Chare");
            Catch = content.Load<Texture2D>("Catch");
            Point = content.Load<Texture2D>("Point");
            Clench = content.Load<Texture2D>("Clench");
            Spring = content.Load<Texture2D>("spring");
            CreateOval = content.Load<Texture2D>("CreateOval");
            CreateRect = content.Load<Texture2D>("CreateRect");
            CreateSpring = content.Load<Texture2D>("CreateSpring");
            Eraser = content.Load<Texture2D>("Eraser");
            Title = content.Load<Texture2D>("Title");
            ChangeMaterial = content.Load<Texture2D>("ChangeMaterial");
            Driver = content.Load<Texture2D>("Driver");
            Screw = content.Load<Texture2D>("Screw");
            goal = content.Load<Texture2D>("goal");
            // The digits and the colon come from the Timer subfolder of the content root.
            Zero = content.Load<Texture2D>("Timer/Zero");
            One = content.Load<Texture2D>("Timer/One");
            Two = content.Load<Texture2D>("Timer/Two");
            Three = content.Load<Texture2D>("Timer/Three");
            Four = content.Load<Texture2D>("Timer/Four");
            Five = content.Load<Texture2D>("Timer/Five");
            Six = content.Load<Texture2D>("Timer/Six");
            Seven = content.Load<Texture2D>("Timer/Seven");
            Eight = content.Load<Texture2D>("Timer/Eight");
            Nine = content.Load<Texture2D>("Timer/Nine");
            Colon = content.Load<Texture2D>("Timer/Colon");
            // The fonts are assigned to their fields directly; Font, Font2 and Font3 return them.
            font = content.Load<SpriteFont>("DefaultFont");
            font2 = content.Load<SpriteFont>("SpriteFont1");
            font3 = content.Load<SpriteFont>("SpriteFont2");
            StageClear = content.Load<Texture2D>("StageClear");
            GameOver = content.Load<Texture2D>("GameOver");
            btnedit = content.Load<Texture2D>("btnedit");
            btngame = content.Load<Texture2D>("btngame");
            // The asset names here (LOAD, btnMATE, btnSAVE, btnSIM, btnTEST, btnstage) do not
            // follow the field names, so renaming an asset means changing the string, not the
            // field.
            btnload = content.Load<Texture2D>("LOAD");
            btnmate = content.Load<Texture2D>("btnMATE");
            btnsave = content.Load<Texture2D>("btnSAVE");
            btnsim = content.Load<Texture2D>("btnSIM");
            btntest = content.Load<Texture2D>("btnTEST");
            btntitle = content.Load<Texture2D>("btntitle");
            btnretry = content.Load<Texture2D>("btnretry");
            btnuser = content.Load<Texture2D>("btnuser");
            btnArcade = content.Load<Texture2D>("btnArcade");
            btnArrow = content.Load<Texture2D>("btnArrow");
            btnLArrow = content.Load<Texture2D>("btnLArrow");
            btnStage = content.Load<Texture2D>("btnstage");
            mnubottom = content.Load<Texture2D>("mnubottom");
            // This has to run after the digit loads above because it copies the current Zero
            // through Nine references; run any earlier, those slots would be null.
            number = new Texture2D[]{Zero,One,Two,Three,Four,Five,Six,Seven,Eight,Nine};
            
        }
    }
}
