/*
 * Lays out a Rows×Columns grid of button instances under this object and can spawn one nested
 * child grid beside it. Start builds the buttons and subscribes OnCameraStop to the main menu
 * controller's OnCameStop. CreateChildGrid instantiates the child and overwrites its layout fields
 * before the child's own Start builds it. Escape or Move asks the controller to switch menus, and
 * every second camera stop destroys the child grid.
 */
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class GridBehaviour : MonoBehaviour
    {

        public float StartHeight = 3.1f;

        public float StartWidth = -4;

        public int Rows = 3;

        public int Columns = 4;

        public GameObject Button;

        public GameObject ChildGridButton;

        public GameObject ChildGrid;

        public float ChildGridOffset = 0;

        public float HSpacing;

        public float VSpacing;

        public float Speed = 4;

        public float MaxLeft = 4;

        public string LevelsName { get; set; }

        public bool MoveLeft { get; set; }

        public bool ShowNumbers = false;

        private GameObject[] _buttons;

        private MainMenuController _mainMenuController;

        private GameObject _currentGrid;

        private bool _levelsMenu;

        public GridState State;

        public void Start()
        {
            _mainMenuController = MainMenuController.InstanceMainMenu;

            // An empty grid builds nothing and never subscribes to camera stops.
            if (Rows == 0 || Columns == 0)
                return;

            _buttons = new GameObject[Rows * Columns];

            int count = 0;
            // Each row sits VSpacing lower and each column HSpacing further right; e.g.
            // StartHeight 3.1 and VSpacing 2 put row 1 at y 1.1. count runs i × Columns + j.
            for (int i = 0; i < Rows; i++)
            {
                for (int j = 0; j < Columns; j++)
                {
                    float height = StartHeight - i * VSpacing;
                    float width = StartWidth + j * HSpacing;

                    Vector2 vector = new Vector2(width, height);

                    _buttons[count] = Instantiate(Button);
                    _buttons[count].transform.parent = transform;

                    _buttons[count].transform.position = vector;

                    if (ShowNumbers)
                        _buttons[count].GetComponentInChildren<TextMesh>().text = (count + 1).ToString();

                    count++;
                }
            }

            _mainMenuController.OnCameStop += OnCameraStop;
        }

        public void Update()
        {
            // Only while a child grid exists; this switches the view to (0, 0), where Move uses
            // (18, 0).
            if (_currentGrid != null && GameController.Instance.IsInputEnabled && Input.GetKeyDown (KeyCode.Escape))
            {
                _mainMenuController.SwitchMenu(new Vector2(0, 0), new Vector2( -1.5f, 0), 600, "WTF");
            }
        }

        public void OnCameraStop()
        {
            // Toggles on each camera stop, so the child grid is destroyed on the second, fourth
            // and later stops.
            if (_levelsMenu == false)
            {
                _levelsMenu = true;
            }
            else
            {
                _levelsMenu = false;

                if (_currentGrid != null)
                {
                    // The child grid subscribed its own handler in its Start, so the handler is
                    // removed before Destroy and the controller stops calling it.
                    _mainMenuController.OnCameStop -= _currentGrid.GetComponent<GridBehaviour>().OnCameraStop;
                    Destroy(_currentGrid);
                }
            }
        }

        public void CreateChildGrid(string name)
        {
            LevelsName = name;

            if (ChildGrid == null)
                return;

            // Unity runs the clone's Start later, before its first Update, so the fields set below
            // are in place when it builds its buttons.
            _currentGrid = Instantiate(ChildGrid);
            _currentGrid.transform.parent = transform;

            _currentGrid.transform.position = new Vector2(transform.position.x + ChildGridOffset, transform.position.y);

            GridBehaviour behaviour = _currentGrid.GetComponent<GridBehaviour>();
            behaviour.Button = ChildGridButton;
            // The child's first column starts 7 units left of the child's own x.
            behaviour.StartWidth = _currentGrid.transform.position.x - 7;
            behaviour.StartHeight = 3.4f;
            behaviour.VSpacing = 2.25f;
            behaviour.HSpacing = 3.5f;
        }

        public void DisableButtons()
        {
            // Only components on active children are found; disabling them stops their Unity
            // callbacks such as Update.
            BundleButton[] bundleButtons = gameObject.GetComponentsInChildren<BundleButton>();

            foreach (BundleButton b in bundleButtons)
            {
                b.enabled = false;
            }
        }

        public void Move()
        {
            _mainMenuController.SwitchMenu(new Vector2(18, 0), new Vector2(1.5f, 0), 600, "WTF");
        }

    }
}
