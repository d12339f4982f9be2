/*
 * Lets an object react when it is hit, through OnHit.
 */
namespace Farmageddon
{
	internal interface IDestructible
	{
		void OnHit();
	}
}
