// Stand-in for Adventure Creator's KickStarter (namespace AC), not the real one: it only keeps
// whether the player may move and interact, so that the host can show it.
namespace AC
{
    public static class KickStarter
    {
        public static readonly StateHandler stateHandler = new StateHandler();
    }

    public class StateHandler
    {
        public bool movementOn = true;
        public bool interactionOn = true;

        public void SetMovementSystem(bool state)
        {
            movementOn = state;
        }

        public void SetInteractionSystem(bool state)
        {
            interactionOn = state;
        }
    }
}
