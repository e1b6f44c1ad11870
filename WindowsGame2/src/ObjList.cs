/*
 * A list of every object that also keeps Stage and Create objects in sublists of their own. Add
 * and Remove with an ObjType keep the main list and the matching sublist in step, while Obj and UI
 * items go only into the main list. Clear empties all three.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame2
{
	public class ObjList:List<Objs.Obj>
	{
		public enum ObjType
		{
			Stage,
			Create,
			Obj,
			UI
		}

		private List<Objs.Obj> stageObjs;

        public List<Objs.Obj> StageObjs
		{
			get { return stageObjs; }
			set { stageObjs = value; }
		}
		private List<Objs.Obj> createObjs;

        public List<Objs.Obj> CreateObjs
		{
			get { return createObjs; }
			set { createObjs = value; }
		}
		public ObjList()
		{
			stageObjs = new List<Objs.Obj>();
			createObjs = new List<Objs.Obj>();
		}

		/// <summary>
		/// Hiding the one-argument Add as private sends callers through the typed overload so the
		/// sublists stay in step. A List&lt;Obj&gt; reference still reaches the base Add.
		/// </summary>
		private new void Add(Objs.Obj obj)
		{
			base.Add(obj);
		}

		public void Add(Objs.Obj obj, ObjType objType)
		{
			Add(obj);

			switch (objType)
			{
				case ObjType.Stage:
					stageObjs.Add(obj);
					break;
				case ObjType.Create:
					createObjs.Add(obj);
					break;
			}
		}

		public void Remove(Objs.Obj obj, ObjType objType)
		{
			base.Remove(obj);
			switch (objType)
			{
				case ObjType.Stage:
					stageObjs.Remove(obj);
					break;
				case ObjType.Create:
					createObjs.Remove(obj);
					break;
			}
		}

		public new void Clear()
		{
			base.Clear();
			stageObjs.Clear();
			createObjs.Clear();
		}
	}
}
