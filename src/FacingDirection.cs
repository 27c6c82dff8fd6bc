/// <summary>
/// Angles in degrees; LookAt2D subtracts one from the heading so the sprite's chosen side faces its
/// target.
/// </summary>
enum FacingDirection {
	UP = 270,
	DOWN = 90,
	LEFT = 180,
	RIGHT = 0
}
