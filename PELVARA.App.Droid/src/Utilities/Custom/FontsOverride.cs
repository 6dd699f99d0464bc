/*
 * Loads a font from the app's assets and writes it into a named static Typeface field through JNI,
 * so code that reads that field gets the new font.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace PELVARA.App.Droid.Utilities.Custom
{
    public class FontsOverride
    {
        public static void SetDefaultFont(Context context, String staticTypefaceFieldName, String fontAssetName)
        {
            Typeface regular = Typeface.CreateFromAsset(context.Assets, fontAssetName);
            ReplaceFont(staticTypefaceFieldName, regular);
        }

        protected static void ReplaceFont(String staticTypefaceFieldName, Typeface newTypeface)
        {
            IntPtr oldTypefaceClass = JNIEnv.FindClass("android/graphics/Typeface");
            // The signature string is the JNI descriptor for a Typeface.
            var staticField = JNIEnv.GetStaticFieldID(oldTypefaceClass, staticTypefaceFieldName, "Landroid/graphics/Typeface;");
            JNIEnv.SetStaticField(oldTypefaceClass, staticField, newTypeface.Handle);
        }
    }
}
