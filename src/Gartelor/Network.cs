/*
 * The Gartelor.Network namespace that Player.cs imports; it holds no types of its own.
 */
namespace Gartelor.Network
{
}
