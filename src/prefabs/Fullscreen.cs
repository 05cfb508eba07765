namespace prefabs
{
    /// <summary>
    /// The full-screen layer above the windows, such as the e-mail verification.
    /// </summary>
    public static class Fullscreen
    {
        private static FullscreenWindow _current;

        public static void Show(string name)
        {
            Hide();
            _current = Window.Find(name);
            _current.gameObject.SetActive(true);
        }

        public static void Hide()
        {
            if (_current)
                _current.Hide();
            _current = null;
        }
    }
}
