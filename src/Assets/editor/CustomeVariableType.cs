using System;
using UnityEngine;

namespace SylaLio
{
    // Summary:
    //     The Button attribute allows you to make method callable from the editor UI by
    //     making a button appear in the component inspector next to a method.
    [AttributeUsage(AttributeTargets.Method , AllowMultiple = true)]
    public class Button: PropertyAttribute
    {
        public string name;
        public object[] parameters;

        // Summary:
        //     Creates a new button placed in the inspector UI for Components that calls the
        //     specified function.
        public Button() { parameters = null; }
        public Button( string name ) { this.name = name; parameters = null; }
        /// <summary>
        /// With params, a single string argument still binds to the string overload above, so
        /// Button("x") sets name and leaves parameters null. Two or more arguments all land in
        /// parameters, with name left null.
        /// </summary>
        public Button( params object[] parameters ) { this.parameters = parameters; }
        public Button( string name , object[] parameters ) { this.name = name; this.parameters = parameters; }
    }

    /// <summary>
    /// AllowMultiple lets one method carry several buttons, for example one per parameter set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method , AllowMultiple = true)]
    public class PlayButton: PropertyAttribute
    {
        public string name;
        public object[] parameters;

        // Summary:
        //     Creates a new button placed in the inspector UI for Components that calls the
        //     specified function.
        public PlayButton() { parameters = null; }
        public PlayButton( string name ) { this.name = name; parameters = null; }
        /// <summary>
        /// This array is not params, so it must be passed as an explicit array. PlayButton("x", 1,
        /// 2) goes to the last overload and sets both name and parameters.
        /// </summary>
        public PlayButton( object[] parameters ) { this.parameters = parameters; }
        public PlayButton( string name , params object[] parameters ) { this.name = name; this.parameters = parameters; }
    }

    public class Layer: PropertyAttribute
    {
    }
    public class SpriteLayer: PropertyAttribute
    {
    }
    public class Min: PropertyAttribute
    {
        public float min;

        public Min( float min ) {
            this.min = min;
        }
        public Min( int min ) {
            this.min = min;
        }
    }

    public class Max: PropertyAttribute
    {
        public float max;

        public Max( float max ) {
            this.max = max;
        }
        public Max( int max ) {
            this.max = max;
        }
    }
}
