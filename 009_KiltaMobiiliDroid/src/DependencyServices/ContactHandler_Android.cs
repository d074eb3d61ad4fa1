/*
 * Provides the Android contacts step behind IContactHandler: asking for write-contacts permission
 * and building a new phone contact. AskPermission stores the caller's action in a static field.
 * When the platform predates runtime permissions or the permission is already granted, it runs the
 * action at once through AddContact, which then fires ContactAdded. Otherwise it requests the
 * permission with request code 0, showing a rationale snackbar first when Android asks for one.
 * That request does not run the stored action; it waits for a later AddContact call. CreateContact
 * writes the name, phone and email in one batch.
 */
using System;
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using Android.Provider;
using Xamarin.Forms;
using AndroidX.Core.Content;
using Google.Android.Material.Snackbar;
using KiltaMobiili.Language;
using KiltaMobiili.Droid.DependencyServices;
using KiltaMobiili.AppComponents;

[assembly: Dependency(typeof(ContactHandler_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class ContactHandler_Android : IContactHandler
    {
        /// <summary>
        /// Static, so every instance shares it and each AskPermission call replaces it.
        /// </summary>
        public static Action CreateContactDel;

        readonly Activity activity = (Activity)Forms.Context;
        readonly Messages msgs = LanguageManager.Messages;
        readonly string[] PermissionsContacts =
        {
                Manifest.Permission.WriteContacts
        };

        public Action ContactAdded { get; set; }
        public bool ContactExisted { get; set; }

        public void AskPermission(Action createContact)
        {
            CreateContactDel = createContact;
            TryGetPermissionAsync();
        }

        /// <summary>
        /// ContactAdded fires only after the stored action returns, and is skipped if that action
        /// throws.
        /// </summary>
        public void AddContact()
        {
            CreateContactDel?.Invoke();
            ContactAdded?.Invoke();
        }

        public void CreateContact(ContactInfo contact)
        {
            // All rows go into one ApplyBatch call. The raw contact insert must stay first,
            // because every data row uses a back reference to result index 0 to fill
            // raw_contact_id with the new contact's id.
            var ops = new List<ContentProviderOperation>();
            // A null account type and account name make this a local contact that is not bound to
            // any sync account.
            ContentProviderOperation.Builder op = ContentProviderOperation.NewInsert(ContactsContract.RawContacts.ContentUri)
                .WithValue("account_type", null)
                .WithValue("account_name", null);
            ops.Add(op.Build());

            //Add The Name
            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri)
                .WithValueBackReference("raw_contact_id", 0)
                .WithValue("mimetype", "vnd.android.cursor.item/name")
                .WithValue("data3", contact.LastName)
                .WithValue("data2", contact.FirstName);
            // In the name row, data2 holds the given name and data3 the family name, so FirstName
            // and LastName land in those fields.
            ops.Add(op.Build());

            //Add Mobile Number           
            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri)
                .WithValueBackReference("raw_contact_id", 0)
                .WithValue("mimetype", "vnd.android.cursor.item/phone_v2")
                .WithValue("data1", contact.PhoneNumber)
                .WithValue("data2", (int)PhoneDataKind.Custom) //0 indicates custom value for the type see docs 
                .WithValue("data3", "Työ"); //Custom label name
            ops.Add(op.Build());

            //Add Email
            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri)
                .WithValueBackReference("raw_contact_id", 0)
                .WithValue("mimetype", "vnd.android.cursor.item/email_v2")
                .WithValue("data1", contact.Email)
                .WithValue("data2", (int)EmailDataKind.Custom) //0 indicates custom value for the type see docs 
                .WithValue("data3", "Työ");
            // The phone and email rows both use type Custom (0), which makes their data3 value the
            // label shown for them.
            ops.Add(op.Build());

            //Apply this batch (throws OperationApplicationException)
            ContentProviderResult[] results = activity.ContentResolver.ApplyBatch(ContactsContract.Authority, ops);
        }

        void TryGetPermissionAsync()
        {
            try
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    AddContact();
                    return;
                }
                GetPermission();
            }
            catch (Exception) { }
        }


        void GetPermission()
        {
            if (ContextCompat.CheckSelfPermission(activity, PermissionsContacts[0]) == Permission.Granted)
            {
                AddContact();
                return;
            }
            try
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, PermissionsContacts[0]))
                {
                    Snackbar.Make(activity.FindViewById(Android.Resource.Id.Content), msgs.YhteystiedotLupaRationale,
                        Snackbar.LengthIndefinite).SetAction("OK", v => ActivityCompat.RequestPermissions(activity,
                        PermissionsContacts, 0)).Show();
                    return;
                }
            }
            catch (Exception) { }
            ActivityCompat.RequestPermissions(activity, PermissionsContacts, 0);
        }
    }
}
