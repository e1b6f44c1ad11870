/*
 * A plain data holder for a physical material: display colour, name, mass, friction, a repellent
 * value and a killer flag, each a get/set property over a private field. The full constructor
 * builds the colour from four float channels. Oval, for one, reads Mass when it creates its body.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame2.Materials
{
	public class Material
	{
		private Color color;

		public Color Color
		{
			get { return color; }
			set { color = value; }
		}
		private string name;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private float mass;

		public float Mass
		{
			get { return mass; }
			set { mass = value; }
		}
		private float friction;

		public float Friction
		{
			get { return friction; }
			set { friction = value; }
		}

		private float repellent;

		public float Repellent
		{
			get { return repellent; }
			set { repellent = value; }
		}

		private bool isKiller;

		public bool IsKiller
		{
			get { return isKiller; }
			set { isKiller = value; }
		}

		/// <summary>
		/// Color is left at its default value and IsKiller at false.
		/// </summary>
		public Material()
		{
			name = "";
			mass = 0;
			friction = 0;
			repellent = 0;
		}

		public Material(string name, float mass, float r, float g, float b, float a, float friction, float repellent, bool isKiller)
		{
			this.name = name;
			this.mass = mass;
			this.friction = friction;
			this.repellent = repellent;
			this.Color = new Color(r, g, b, a);
			this.isKiller = isKiller;
		}
	}
}
