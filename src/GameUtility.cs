using UnityEngine;

[System.Serializable]
public class GameUtility : MonoBehaviour {
	// -90› son PI/2 => VectorN1 X-Plane    VectorN2 Y-Plane
	// 180› son PI   => VectorN1 X-Plane    VectorN2 X-Plane  negat
	// -180› son -PI => VectorN1 X-plane    VectorN2 X-Plane

	public static float ComputeOrientedAngleSlow1(Vector3 vecN1, Vector3 vecN2) {
		// Only x and y are used, so the result is in degrees within -360..360 and is not wrapped
		// to -180..180.
		float angle = Mathf.Rad2Deg * (Mathf.Atan2(vecN1.y, vecN1.x) - Mathf.Atan2(vecN2.y, vecN2.x));
		// Differences under 0.001 degrees are returned as exactly zero.
		if (Mathf.Abs(angle) > 0.001f) return angle;
		else return 0;
	}
	
	// ALTERNATIVAS A LO DE ARRIBA PERO SON MAS LENTAS
	public static float ComputeOrientedAngleSlow2(Vector3 v1, Vector3 v2) {
		float angle = Vector3.Angle(v1, v2);
		if (Mathf.Abs(angle) > 0.001f)
			return (Vector3.Cross(v2, v1).z >= 0) ? angle : -angle;
		return 0;
	}
	
	// METODO MAS RAPIDO PARA EL CALCULO DE COORDENADAS ORIENTADAS
	public static float ComputeOrientedAngleFast(Vector3 v1, Vector3 v2) {
        // Acos assumes unit vectors; the dot product is clamped to -1..1, where rounding can take it.
        float angle = Mathf.Rad2Deg * (Mathf.Acos(Mathf.Clamp(Vector3.Dot(v1, v2), -1f, 1f)));
        if (Mathf.Abs(angle) > 0.001f)
			return (Vector3.Cross(v2, v1).z >= 0) ? angle : -angle;
		return 0;
    }
}
