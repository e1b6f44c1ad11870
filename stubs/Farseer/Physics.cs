// Replacement for Farseer Physics 2 (which can't be had here): a small rigid-body simulator written
// for this game's calls only. Units are pixels, y downwards. Each Update(dt): springs and gravity
// change velocities, overlapping shapes of different bodies are pushed apart with impulses that use
// restitution and friction, positions advance, and forces are cleared.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace FarseerGames.FarseerPhysics.Mathematics
{
    internal static class Placeholder { }
}

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        private const int Iterations = 10;
        private const float Slop = 0.5f;
        private const float BounceThreshold = 2f;

        private readonly List<Geom> geomList = new List<Geom>();
        private readonly List<Body> bodyList = new List<Body>();
        private readonly List<Spring> springList = new List<Spring>();

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }
        public List<Geom> GeomList { get { return geomList; } }
        public List<Body> BodyList { get { return bodyList; } }
        public List<Spring> SpringList { get { return springList; } }

        public void Add(Geom geom) { if (!geomList.Contains(geom)) geomList.Add(geom); }
        public void Add(Body body) { if (!bodyList.Contains(body)) bodyList.Add(body); }
        public void Add(Spring spring) { if (!springList.Contains(spring)) springList.Add(spring); }
        public void Remove(Geom geom) { geomList.Remove(geom); }
        public void Remove(Body body) { bodyList.Remove(body); }
        public void Remove(Spring spring) { springList.Remove(spring); }

        public void Update(float dt)
        {
            if (dt <= 0f) return;
            foreach (Spring spring in springList)
            {
                spring.ApplyForce();
            }
            foreach (Body body in bodyList)
            {
                if (body.IsStatic) continue;
                body.LinearVelocity += (Gravity + body.Force * body.InverseMass) * dt;
                body.AngularVelocity += body.Torque * body.InverseInertia * dt;
                body.LinearVelocity *= 1f - Math.Min(1f, Body.Drag * dt);
                body.AngularVelocity *= 1f - Math.Min(1f, Body.Drag * dt);
            }

            List<Contact> contacts = FindContacts();
            foreach (Contact c in contacts)
            {
                c.Prepare(BounceThreshold);
            }
            for (int i = 0; i < Iterations; i++)
            {
                foreach (Contact c in contacts)
                {
                    c.Solve();
                }
            }

            foreach (Body body in bodyList)
            {
                if (!body.IsStatic)
                {
                    body.Position += body.LinearVelocity * dt;
                    body.Rotation += body.AngularVelocity * dt;
                }
                body.ClearForces();
            }

            for (int i = 0; i < 3; i++)
            {
                foreach (Contact c in FindContacts())
                {
                    c.Separate(Slop);
                }
            }
        }

        /// <summary>Overlapping, non-sensor shapes of different bodies, one of them able to move.</summary>
        private List<Contact> FindContacts()
        {
            List<Contact> contacts = new List<Contact>();
            for (int i = 0; i < geomList.Count; i++)
            {
                Geom a = geomList[i];
                if (a.IsSensor) continue;
                for (int j = i + 1; j < geomList.Count; j++)
                {
                    Geom b = geomList[j];
                    if (b.IsSensor || a.Body == b.Body || (a.Body.IsStatic && b.Body.IsStatic)) continue;
                    Geom.Manifold(a, b, contacts);
                }
            }
            return contacts;
        }
    }

    /// <summary>One contact point between two bodies, with its accumulated impulses.</summary>
    internal class Contact
    {
        internal Body A, B;
        internal Vector2 Point, Normal;
        internal float Depth, Restitution, Friction;
        private float normalImpulse, tangentImpulse, normalMass, tangentMass, bounce;

        internal static float Cross(Vector2 a, Vector2 b) { return a.X * b.Y - a.Y * b.X; }
        private static Vector2 Cross(float w, Vector2 r) { return new Vector2(-w * r.Y, w * r.X); }

        private Vector2 RelativeVelocity(Vector2 rA, Vector2 rB)
        {
            return B.LinearVelocity + Cross(B.AngularVelocity, rB) - A.LinearVelocity - Cross(A.AngularVelocity, rA);
        }

        private float EffectiveMass(Vector2 rA, Vector2 rB, Vector2 axis)
        {
            float ca = Cross(rA, axis), cb = Cross(rB, axis);
            float k = A.InverseMass + B.InverseMass + ca * ca * A.InverseInertia + cb * cb * B.InverseInertia;
            return k > 0f ? 1f / k : 0f;
        }

        internal void Prepare(float bounceThreshold)
        {
            Vector2 rA = Point - A.Position, rB = Point - B.Position;
            Vector2 tangent = new Vector2(-Normal.Y, Normal.X);
            normalMass = EffectiveMass(rA, rB, Normal);
            tangentMass = EffectiveMass(rA, rB, tangent);
            float vn = Vector2.Dot(RelativeVelocity(rA, rB), Normal);
            bounce = vn < -bounceThreshold ? -Restitution * vn : 0f;
        }

        internal void Solve()
        {
            Vector2 rA = Point - A.Position, rB = Point - B.Position;
            float vn = Vector2.Dot(RelativeVelocity(rA, rB), Normal);
            float old = normalImpulse;
            normalImpulse = Math.Max(old + (bounce - vn) * normalMass, 0f);
            Apply(rA, rB, Normal * (normalImpulse - old));

            Vector2 tangent = new Vector2(-Normal.Y, Normal.X);
            float vt = Vector2.Dot(RelativeVelocity(rA, rB), tangent);
            float limit = Friction * normalImpulse;
            old = tangentImpulse;
            tangentImpulse = Math.Max(-limit, Math.Min(limit, old - vt * tangentMass));
            Apply(rA, rB, tangent * (tangentImpulse - old));
        }

        private void Apply(Vector2 rA, Vector2 rB, Vector2 impulse)
        {
            A.LinearVelocity -= impulse * A.InverseMass;
            A.AngularVelocity -= Cross(rA, impulse) * A.InverseInertia;
            B.LinearVelocity += impulse * B.InverseMass;
            B.AngularVelocity += Cross(rB, impulse) * B.InverseInertia;
        }

        /// <summary>Moves the bodies apart along the normal, leaving a little overlap so resting
        /// shapes still touch.</summary>
        internal void Separate(float slop)
        {
            float total = A.InverseMass + B.InverseMass;
            if (total <= 0f || Depth <= slop) return;
            Vector2 push = Normal * ((Depth - slop) * 0.4f / total);
            A.Position -= push * A.InverseMass;
            B.Position += push * B.InverseMass;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        internal const float Drag = 0.01f;
        private float mass = 1f;
        private float inertiaPerMass = 1f;

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public bool IsStatic { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public float AngularVelocity { get; set; }
        internal Vector2 Force;
        internal float Torque;

        internal Body(float mass, float inertiaPerMass)
        {
            this.inertiaPerMass = inertiaPerMass;
            Mass = mass;
        }

        public float Mass
        {
            get { return mass; }
            set { mass = value > 0f ? value : 1f; }
        }

        internal float InverseMass { get { return IsStatic ? 0f : 1f / mass; } }
        internal float InverseInertia { get { return IsStatic ? 0f : 1f / (mass * inertiaPerMass); } }

        public void ApplyForce(Vector2 force) { Force += force; }

        public void ApplyImpulse(Vector2 impulse)
        {
            if (!IsStatic) LinearVelocity += impulse * InverseMass;
        }

        internal void ApplyForceAt(Vector2 force, Vector2 worldPoint)
        {
            Force += force;
            Torque += Contact.Cross(worldPoint - Position, force);
        }

        internal void ClearForces()
        {
            Force = Vector2.Zero;
            Torque = 0f;
        }

        /// <summary>A point given in the body's own coordinates, turned and placed in the world.</summary>
        internal Vector2 ToWorld(Vector2 local)
        {
            float cos = (float)Math.Cos(Rotation), sin = (float)Math.Sin(Rotation);
            return Position + new Vector2(local.X * cos - local.Y * sin, local.X * sin + local.Y * cos);
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public abstract class Spring
    {
        public float SpringConstant { get; set; }
        public float DampingConstant { get; set; }
        internal abstract void ApplyForce();
    }

    /// <summary>Pulls a point of one body towards a point of another (both in body coordinates)
    /// to its rest length: the distance between them when it was made.</summary>
    public class LinearSpring : Spring
    {
        public LinearSpring(Body body1, Vector2 attachPoint1, Body body2, Vector2 attachPoint2, float springConstant, float dampingConstant)
        {
            Body1 = body1;
            Body2 = body2;
            AttachPoint1 = attachPoint1;
            AttachPoint2 = attachPoint2;
            SpringConstant = springConstant;
            DampingConstant = dampingConstant;
            RestLength = Vector2.Distance(body1.ToWorld(attachPoint1), body2.ToWorld(attachPoint2));
        }

        public Body Body1 { get; set; }
        public Body Body2 { get; set; }
        public Vector2 AttachPoint1 { get; set; }
        public Vector2 AttachPoint2 { get; set; }
        public float RestLength { get; set; }

        internal override void ApplyForce()
        {
            Vector2 p1 = Body1.ToWorld(AttachPoint1), p2 = Body2.ToWorld(AttachPoint2);
            Vector2 d = p2 - p1;
            float length = d.Length();
            if (length < 0.0001f) return;
            Vector2 dir = d / length;
            float speed = Vector2.Dot(Body2.LinearVelocity - Body1.LinearVelocity, dir);
            Vector2 force = dir * (SpringConstant * (length - RestLength) + DampingConstant * speed);
            Body1.ApplyForceAt(force, p1);
            Body2.ApplyForceAt(-force, p2);
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>A convex polygon fixed to a body, its vertices in the body's coordinates.</summary>
    public class Geom
    {
        private readonly Vector2[] localVertices;

        internal Geom(Body body, Vector2[] localVertices)
        {
            Body = body;
            this.localVertices = localVertices;
            FrictionCoefficient = 0.2f;
        }

        public Body Body { get; private set; }
        public Vector2 Position { get { return Body.Position; } }
        public bool IsSensor { get; set; }
        public float RestitutionCoefficient { get; set; }
        public float FrictionCoefficient { get; set; }
        /// <summary>
        /// This stub only stores the value and tests shapes by separating axes. Farseer uses it as
        /// the cell size of the distance grid it builds for narrow-phase collision.
        /// </summary>
        public float CollisionGridCellSize { get; set; }

        internal Vector2[] WorldVertices()
        {
            Vector2[] world = new Vector2[localVertices.Length];
            for (int i = 0; i < world.Length; i++)
            {
                world[i] = Body.ToWorld(localVertices[i]);
            }
            return world;
        }

        /// <summary>True when the two shapes overlap.</summary>
        public bool Collide(Geom geom)
        {
            Vector2 normal;
            return Overlap(WorldVertices(), geom.WorldVertices(), out normal) > 0f;
        }

        /// <summary>True when the point lies inside the shape.</summary>
        public bool Collide(Vector2 point)
        {
            return Inside(WorldVertices(), point, 0f);
        }

        private static bool Inside(Vector2[] polygon, Vector2 point, float tolerance)
        {
            bool positive = false, negative = false;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                Vector2 edge = b - a;
                float side = Contact.Cross(edge, point - a) / Math.Max(edge.Length(), 0.0001f);
                if (side > tolerance) positive = true;
                if (side < -tolerance) negative = true;
                if (positive && negative) return false;
            }
            return true;
        }

        /// <summary>Separating-axis test: the smallest overlap over every edge normal (0 or less when
        /// apart), with its axis turned to point from a towards b.</summary>
        private static float Overlap(Vector2[] a, Vector2[] b, out Vector2 normal)
        {
            float best = float.MaxValue;
            normal = Vector2.Zero;
            foreach (Vector2[] polygon in new[] { a, b })
            {
                for (int i = 0; i < polygon.Length; i++)
                {
                    Vector2 edge = polygon[(i + 1) % polygon.Length] - polygon[i];
                    Vector2 axis = Vector2.Normalize(new Vector2(-edge.Y, edge.X));
                    if (axis == Vector2.Zero) continue;
                    float minA, maxA, minB, maxB;
                    Project(a, axis, out minA, out maxA);
                    Project(b, axis, out minB, out maxB);
                    float overlap = Math.Min(maxA, maxB) - Math.Max(minA, minB);
                    if (overlap <= 0f) return overlap;
                    if (overlap < best)
                    {
                        best = overlap;
                        normal = axis;
                    }
                }
            }
            if (Vector2.Dot(Centre(b) - Centre(a), normal) < 0f) normal = -normal;
            return best;
        }

        private static void Project(Vector2[] polygon, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 v in polygon)
            {
                float p = Vector2.Dot(v, axis);
                min = Math.Min(min, p);
                max = Math.Max(max, p);
            }
        }

        private static Vector2 Centre(Vector2[] polygon)
        {
            Vector2 sum = Vector2.Zero;
            foreach (Vector2 v in polygon) sum += v;
            return sum / polygon.Length;
        }

        /// <summary>Adds the contacts of two overlapping shapes: the vertices of each inside the other,
        /// or else the deepest vertex of b.</summary>
        internal static void Manifold(Geom a, Geom b, List<Contact> contacts)
        {
            Vector2[] va = a.WorldVertices(), vb = b.WorldVertices();
            Vector2 normal;
            float depth = Overlap(va, vb, out normal);
            if (depth <= 0f) return;
            List<Vector2> points = new List<Vector2>();
            foreach (Vector2 v in vb) if (Inside(va, v, 0.01f)) points.Add(v);
            foreach (Vector2 v in va) if (Inside(vb, v, 0.01f)) points.Add(v);
            if (points.Count == 0)
            {
                Vector2 deepest = vb[0];
                foreach (Vector2 v in vb) if (Vector2.Dot(v, normal) < Vector2.Dot(deepest, normal)) deepest = v;
                points.Add(deepest);
            }
            foreach (Vector2 p in points)
            {
                contacts.Add(new Contact
                {
                    A = a.Body, B = b.Body, Point = p, Normal = normal, Depth = depth,
                    Restitution = (a.RestitutionCoefficient + b.RestitutionCoefficient) / 2f,
                    Friction = (a.FrictionCoefficient + b.FrictionCoefficient) / 2f
                });
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        private static readonly BodyFactory instance = new BodyFactory();
        public static BodyFactory Instance { get { return instance; } }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            Body body = new Body(mass, (width * width + height * height) / 12f);
            physicsSimulator.Add(body);
            return body;
        }

        public Body CreateEllipseBody(PhysicsSimulator physicsSimulator, float xRadius, float yRadius, float mass)
        {
            Body body = new Body(mass, (xRadius * xRadius + yRadius * yRadius) / 4f);
            physicsSimulator.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        private static readonly GeomFactory instance = new GeomFactory();
        public static GeomFactory Instance { get { return instance; } }

        public Geom CreateRectangleGeom(Body body, float width, float height)
        {
            float w = width / 2f, h = height / 2f;
            return new Geom(body, new[] { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) });
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            Geom geom = CreateRectangleGeom(body, width, height);
            physicsSimulator.Add(geom);
            return geom;
        }

        /// <summary>An ellipse as a polygon of that many edges.</summary>
        public Geom CreateEllipseGeom(PhysicsSimulator physicsSimulator, Body body, float xRadius, float yRadius, int numberOfEdges)
        {
            Vector2[] vertices = new Vector2[Math.Max(3, numberOfEdges)];
            for (int i = 0; i < vertices.Length; i++)
            {
                double angle = 2 * Math.PI * i / vertices.Length;
                vertices[i] = new Vector2((float)(xRadius * Math.Cos(angle)), (float)(yRadius * Math.Sin(angle)));
            }
            Geom geom = new Geom(body, vertices);
            physicsSimulator.Add(geom);
            return geom;
        }
    }
}
