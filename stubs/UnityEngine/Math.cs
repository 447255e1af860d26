// Stand-in of the Unity engine, written from its callers in src/: vectors, rotations (degrees, Euler turns about
// z, then x, then y; left-handed, y up) and the few matrix and Mathf members they call.
namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float magnitude => (float)Math.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public void Normalize()
    {
        this = normalized;
    }

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    // A critically damped spring over Time.deltaTime that settles on the target without passing it.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 2f / Math.Max(0.0001f, smoothTime), k = omega * Time.deltaTime;
        float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
        var change = current - target;
        var temp = (currentVelocity + change * omega) * Time.deltaTime;
        currentVelocity = (currentVelocity - temp * omega) * decay;
        var result = target + (change + temp) * decay;
        if (Dot(target - current, result - target) > 0)
        {
            currentVelocity = zero;
            return target;
        }
        return result;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object other) => other is Vector3 v && this == v;
    public override int GetHashCode() => (x, y, z).GetHashCode();
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion AngleAxis(float degrees, float x, float y, float z)
    {
        var half = degrees * Math.PI / 360;
        var sin = (float)Math.Sin(half);
        return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

    // Yaw and pitch toward the direction, with the world up that every caller passes.
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        var f = forward.normalized;
        return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    // Turns from one rotation toward another by at most maxDegreesDelta, along the shorter arc.
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        double dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
        var half = Math.Acos(Math.Min(Math.Abs(dot), 1));
        var angle = half * 360 / Math.PI;
        if (angle <= maxDegreesDelta)
        {
            return to;
        }
        var t = maxDegreesDelta / angle;
        var a = Math.Sin((1 - t) * half) / Math.Sin(half);
        var b = Math.Sign(dot) * Math.Sin(t * half) / Math.Sin(half);
        return new Quaternion((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var axis = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(axis, v) * 2;
        return v + t * q.w + Vector3.Cross(axis, t);
    }
}

// Holds a rotation, the only kind of matrix that the callers build.
public struct Matrix4x4
{
    private Quaternion rotation;

    public static Matrix4x4 Rotate(Quaternion q) => new Matrix4x4 { rotation = q };
    public Vector3 MultiplyPoint3x4(Vector3 point) => rotation * point;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}
