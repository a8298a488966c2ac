/*
 * Keeps a two-item row for one package comparison, left item first and right item second, and
 * fills both with images and check and enable state. The constructor creates the two items with
 * the header images; BuildItems then asks the shared selection whether each side is checked and
 * enabled and passes that, with the side's package, state and four-image set, to SetItemImages.
 */
using System.Drawing;

using ZalriLio.DtsCompare.Engine;

// Summary:
//     Builds the left and right images that represent a package row.
internal partial class PackageItemBuilder
{
    private PackageItemList items;

    public PackageItemBuilder(ComparisonItem package)
    {
        this.items = new PackageItemList();

        ViewItem leftItem;

        // Left side.
        leftItem = new ViewItem();

        leftItem.Image = ComparisonApp.Instance.LeftHeaderImage;
        
        // Image index 0 marks the left item and 1 the right, matching their positions; BuildItems
        // reads Items[0] as left and Items[1] as right, so this adding order must stay.
        leftItem.ImageIndex = 0;

        items.Items.Add(leftItem);

        // Right side.
        ViewItem rightItem;

        rightItem = new ViewItem();

        rightItem.Image = ComparisonApp.Instance.RightHeaderImage;

        rightItem.ImageIndex = 1;

        items.Items.Add(rightItem);

    }

    public void BuildItems(ComparisonItem item, ComparisonMode topStoreType)
    {

        // Passed as true for the left item and negated for the right, telling SetItemImages which
        // side it is drawing.
        const bool LeftSide = true;

        // Each side lists its images as normal, checked, disabled and checked-disabled, and both
        // arrays keep this same order.
        Image[] leftImages;
        Image[] rightImages;

        bool leftChecked;
        bool rightChecked;
        bool leftEnabled;
        bool rightEnabled;

        // Draw both objects.
        leftImages = new Image[4]
           {
             ComparisonApp.Instance.LeftNormalImage,
             ComparisonApp.Instance.LeftCheckedImage,
             ComparisonApp.Instance.LeftDisabledImage,
             ComparisonApp.Instance.LeftCheckedDisabledImage
           };

        rightImages = new Image[4]
           {
             ComparisonApp.Instance.RightNormalImage,
             ComparisonApp.Instance.RightCheckedImage,
             ComparisonApp.Instance.RightDisabledImage,
             ComparisonApp.Instance.RightCheckedDisabledImage
           };

        // A package present on only one side has a null package on the other, as
        // PackageBindingList.LoadPackages builds its items, so these calls may receive null.
        leftChecked = ComparisonApp.Instance.Selection.IsChecked(item,
                            item.LeftPackage,
                            topStoreType);

        rightChecked = ComparisonApp.Instance.Selection.IsChecked(item,
                            item.RightPackage,
                            topStoreType);

        leftEnabled = ComparisonApp.Instance.Selection.IsEnabled(item,
                            item.LeftPackage,
                            topStoreType);

        rightEnabled = ComparisonApp.Instance.Selection.IsEnabled(item,
                            item.RightPackage,
                            topStoreType);

        // Set graphics.
        this.SetItemImages(item,
               topStoreType,
               item.LeftPackage,
               item.GetLeftState(topStoreType),
               ((ViewItem) items.Items[0]),
               leftImages,
               leftChecked,
               leftEnabled,
               LeftSide);

        this.SetItemImages(item,
               topStoreType,
               item.RightPackage,
               item.GetRightState(topStoreType),
               ((ViewItem) items.Items[1]),
               rightImages,
               rightChecked,
               rightEnabled,
               !LeftSide);
    }

    // Returns:
    //     The items of the package row.
    public PackageItemList Items
    {
        get
        {
            return this.items;
        }
    }
}
