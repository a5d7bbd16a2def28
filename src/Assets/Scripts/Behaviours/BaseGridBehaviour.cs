/*
 * Lays out a grid of buttons inside this object's 2D collider bounds, filling rows left to right
 * from the top-left corner. Start calls the Initialize hook, then asks CreateButton for each index
 * below ButtonsCount, parents each result to this transform and places it at a local position;
 * subclasses must override CreateButton.
 */
using System;
using Assets.Scripts.Helpers;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class BaseGridBehaviour : MonoBehaviour
    {
        public int ButtonsPerRow;
        public int ButtonsCount;
        public float OffsetY;
        public float OffsetX;

        public float VSpacing;
        public float HSpacing;
        public float BorderSpacing = 5.4f;

        public Sprite[] ButtonImages { get; set; }

        public void Start()
        {
            Initialize();
            var rowNumber = 0;
            var columnNumber = 0;

            var gridRectangle = Rectangle.CreateRectangle(GetComponent<Collider2D>().bounds.size.x,
                GetComponent<Collider2D>().bounds.size.y, transform.position.x, transform.position.y);

            for (int buttonCounter = 0; buttonCounter < ButtonsCount; buttonCounter++)
            {
                // Example: collider width 20, BorderSpacing 5.4, HSpacing 3, OffsetX 0 and column
                // 2 give -10 + 5.4 + 6 = 1.4.
                var buttonX = -gridRectangle.Size.x/2 + BorderSpacing + columnNumber*HSpacing + OffsetX;
                var buttonY = gridRectangle.Size.y/2 - BorderSpacing - rowNumber*VSpacing - OffsetY;

                var buttonPosition = new Vector3(buttonX, buttonY, gameObject.transform.localPosition.z);

                var button = CreateButton(buttonCounter);
                button.transform.parent = transform;
                button.transform.localPosition = buttonPosition;

                columnNumber++;
                // After ButtonsPerRow buttons the column resets and the next row starts VSpacing
                // lower.
                if (columnNumber >= ButtonsPerRow)
                {
                    columnNumber = 0;
                    rowNumber++;
                }
            }

            // The collider is needed only for its size, so it is switched off once layout is done.
            GetComponent<Collider2D>().enabled = false;

        }

        protected virtual void Initialize()
        {
        }

        public virtual GameObject CreateButton(int buttonNumber)
        {
            throw new NotSupportedException("CreateButton must be overridden.");
        }

        public virtual void OnButtonClicked(int nr)
        {
        }
    }
}
