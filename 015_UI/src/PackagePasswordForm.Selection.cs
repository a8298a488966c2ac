/// <summary>
/// The other half of PackagePasswordForm: which password is chosen, and taking one away.
/// </summary>
internal partial class PackagePasswordForm
{
	/// <summary>
	/// Opened for one package version, the first matching password is chosen; else the new entry.
	/// </summary>
	private void SelectPassword()
	{
		if (!cboPassword.Items.Contains(comboNewItem))
		{
			cboPassword.Items.Add(comboNewItem);
		}
		ignoreALdatabaseChangesCounter += 1;
		if (dialogSelection == DIALOGROW_SET_PASSWORD_AS_CHOSEN && cboPassword.Items.Count > 1)
		{
			currentPasswordDialogItem = (PasswordItem)cboPassword.Items[0];
			cboPassword.SelectedIndex = 0;
			SetCheckBoxFromPassword(GetPasswordItem(currentPasswordDialogItem));
		}
		else
		{
			currentPasswordDialogItem = null;
			cboPassword.SelectedItem = comboNewItem;
			SetCheckBoxFromPassword(null);
		}
		ignoreALdatabaseChangesCounter -= 1;
		UpdateClearButton();
	}

	/// <summary>
	/// Takes the current password away (kept only if it was added in this dialog); the text box
	/// clears unless the removal came from emptying it (ignoredTextChanges is how many of the text
	/// box's change events that causes).
	/// </summary>
	private void SetRemoveCurrentPassword(int ignoredTextChanges)
	{
		if (currentPasswordDialogItem == null)
		{
			return;
		}
		PasswordEntry password = GetPasswordItem(currentPasswordDialogItem);
		addedPasswords.Remove(password);
		removedPasswords.Add(password);
		cboxPasswords.Remove(password);
		cboPassword.Items.Remove(currentPasswordDialogItem);
		currentPasswordDialogItem = null;
		if (ignoredTextChanges == 0)
		{
			ignoreChangesCounter += 1;
			cboPassword.Text = string.Empty;
		}
		UpdateClearButton();
	}
}
