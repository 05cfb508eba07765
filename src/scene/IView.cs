/*
 * What a view exposes: its camera controller and an on/off switch.
 */
namespace scene
{
    public interface IView
    {
        ACameraController GetCamera();
        void SetActive(bool active);
    }
}
