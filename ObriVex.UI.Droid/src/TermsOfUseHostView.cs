/*
 * Hosts the terms of use screen and its details as fragments in a portrait activity. NoHistory
 * keeps the activity out of the back stack once the user leaves it. It uses the same toolbar and
 * container ids as its base and sets its own layout in OnCreate.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", 
        Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class TermsOfUseHostView : LUNavigatingActivity<TermsOfUseHostViewModel>
    {
        public TermsOfUseHostView()
        {
            var supportedVmTypes = new List<Type>
            {
                typeof(TermsOfUseViewModel),
                typeof(TermsOfUseDetailsViewModel)
            };
            SetSupportedViewModels(supportedVmTypes);
        }

        protected override int ContentContainerResourceId => Resource.Id.fragmentContainer;

        protected override int ToolbarResourceId => Resource.Id.toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TermsOfUseHostView);
        }
    }
}
