/*
 * Builds the rows of the help screen as a list of HelpViewItem objects for binding. Init receives
 * the isDealInfo flag, and Start, which runs after it, picks one of two fixed lists: the general
 * help list or the deal-info list. Each builder asks the device-info service for the platform. iOS
 * gets a layout of separate padding, title, instruction and image rows, while every other platform
 * gets a short list of combined AndroidHelpViewItem rows ending in a legal-text row. All texts are
 * looked up by key through NMResources at build time.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;

namespace ObriVex.Core
{
	public class HelpViewModel : AbstractCustomerInfoViewModel
    {
        #region Contructors

        /// <summary>
        /// Needs no services beyond those of the base view model.
        /// </summary>
        public HelpViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService) : base(exceptionReportingService, customerProcessService)
        {
        }

        #endregion

        #region Local Fields

        /// <summary>
        /// Selects which list Start builds. If Init is never called with true, it stays false and
        /// the general help list is built.
        /// </summary>
        private bool _isDealInfo;

        #endregion

        #region Properties

        private IList<HelpViewItem> _items;
        /// <summary>
        /// Only the assignment of a whole list notifies bindings. The builders add rows to the new
        /// list after assigning it, and those Add calls raise no notification because List&lt;T&gt;
        /// sends none.
        /// </summary>
        public IList<HelpViewItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                this.RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Each read builds a new command that navigates to CardViewModel.
        /// </summary>
        public IMvxCommand CardCommand
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        ShowViewModel<CardViewModel>();
                    });
            }
        }

        /// <summary>
        /// Closes this view model; a new command instance is returned on each read.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        Close(this);
                    });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// MvvmCross passes the navigation parameter here before Start is called, which is what
        /// lets Start read _isDealInfo.
        /// </summary>
        public void Init(bool isDealInfo)
        {
            _isDealInfo = isDealInfo;
        }

        /// <summary>
        /// Calls base.Start first and then fills Items synchronously, so the list is complete when
        /// Start returns.
        /// </summary>
        public override void Start()
        {
            base.Start();

            // For example, Init(true) leads to the deal-info list and Init(false) to the general
            // help list.
            if (_isDealInfo)
            {
                InitializeTableViewDealInfoList();
            }
            else
            {
                InitializeTableViewHelpList();
            }
            
        }

        /// <summary>
        /// Builds the general help list. On iOS this is 26 rows: a 7-row opening section, four
        /// icon-headed sections of 4, 4, 5 and 3 rows, and a 3-row footer. On all other platforms
        /// it is 5 AndroidHelpViewItem rows plus one legal row.
        /// </summary>
        private void InitializeTableViewHelpList()
        {
            // Starting from a new list means that calling Start again rebuilds the rows instead of
            // appending to the old ones.
            Items = new List<HelpViewItem>();

            // Only iOS has its own case; Android and any other platform value fall to default.
            switch (Mvx.Resolve<INMDeviceInfoService>().Platform)
            {
                // The iOS layout is built from separate rows: PaddingViewItem for spacing,
                // HelpHeaderTitleViewItem for titles, HelpInstructionViewItem for text and
                // HelpHeaderImageViewItem for icons.
                case NMPlatform.iOS:
                    {
                        // Add padding at the top:
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 40.0f
                            }
                        );

                        // Section 1
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1HeaderLine1Title")
                            }
                        );
                        // The two title rows are followed by the two instruction rows, Line1 then
                        // Line2, as in the deal-info list.
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1HeaderLine2Title")
                            }
                        );
                        // This spacer sits between the two titles and the two instructions of the
                        // opening section. The top spacer is 40, and the footer spacers are 10.
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 15.0f
                            }
                        );
                        // The opening instructions carry no separator, because the card image row
                        // after them closes the section.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1HeaderLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1HeaderLine2Instruction")
                            }
                        );
                        // The card image closes the opening section instead of heading it, and it
                        // carries that section's separator.
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.CardIconImage,
                                HasSeparator = true
                            }
                        );

                        // Section 2
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.RestaurantIconImage
                            }
                        );
                        // From here on, each section starts with its icon row, then one title,
                        // then its instructions. HasSeparator is set only on the section's last
                        // row, to mark where the section ends.
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1RestaurantLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1RestaurantLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1RestaurantLine2Instruction"),
                                HasSeparator = true
                            }
                        );

                        // Section 3
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.KioskIconImage
                            }
                        );
                        // The kiosk section has the same four-row shape as the restaurant section,
                        // with the separator on its second instruction.
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1KioskLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1KioskLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1KioskLine2Instruction"),
                                HasSeparator = true
                            }
                        );

                        // Section 4
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.McDriveIconImage
                            }
                        );
                        // This section has three instruction rows, Line1 to Line3, one more than
                        // the restaurant and kiosk sections.
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1McDriveLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1McDriveLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1McDriveLine2Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1McDriveLine3Instruction"),
                                HasSeparator = true
                            }
                        );

                        // The top-reward section has an icon, a title and a single instruction
                        // row, whose key ends in LineInstruction with no number.
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.ConsoleImage
                            }
                        );
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList1TopRewardLine1Title")
                            }
                        );

                        // This single instruction closes the top-reward section, so it carries the
                        // separator.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1TopRewardLineInstruction"),
                                HasSeparator = true
                            }
                        );

                        // Footer
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 10.0f
                            }
                        );
                        // The legal text sits between two spacers of height 10 and, as the last
                        // text row, has no separator.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList1Legal")
                            }
                        );
                        // The bottom spacer after the legal text has the same height, 10, as the
                        // one above it.
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 10.0f
                            }
                        );
                    }
                    break;

                // Every non-iOS platform builds one combined row per topic, each holding its
                // image, title and details together.
                default:
                    {
                        // The first row uses SoGehtsCardIconImage, not the CardIconImage used on
                        // iOS.
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.SoGehtsCardIconImage,
                                Title = NMResources.GetString("HelpViewList1HeaderLine1Title"),
                                Details = NMResources.GetString("HelpViewList1HeaderLine1Instruction")
                            }
                        );
                        // The Line2 keys here label the restaurant row, while on iOS the same
                        // HelpViewList1HeaderLine2 keys fill the second title and instruction of
                        // the opening section.
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.RestaurantIconImage,
                                Title = NMResources.GetString("HelpViewList1HeaderLine2Title"),
                                Details = NMResources.GetString("HelpViewList1HeaderLine2Instruction")
                            }
                        );
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.KioskIconImage,
                                Title = NMResources.GetString("HelpViewList1HeaderLine3Title"),
                                Details = NMResources.GetString("HelpViewList1HeaderLine3Instruction")
                            }
                        );
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.McDriveIconImage,
                                Title = NMResources.GetString("HelpViewList1HeaderLine4Title"),
                                Details = NMResources.GetString("HelpViewList1HeaderLine4Instruction")
                            }
                        );
                        // The top-reward row uses the Line6 keys and TopRewardImage, and it is
                        // placed before the legal row, whose key is Line5Legal.
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.TopRewardImage,
                                Title = NMResources.GetString("HelpViewList1HeaderLine6Title"),
                                Details = NMResources.GetString("HelpViewList1HeaderLine6Instruction")
                            }
                        );
                        // A separate legal row type ends the list on these platforms.
                        Items.Add(new AndroidHelpViewLegalItem()
                            {
                                Details = NMResources.GetString("HelpViewList1HeaderLine5Legal")
                            }
                        );
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the deal-info list with the same row types as the help list but with List2
        /// resource keys. On iOS this is 24 rows: the 7-row opening section, sections of 5, 5 and 6
        /// rows, and a single legal row with no top-reward section and no spacers around it.
        /// Elsewhere it is 4 AndroidHelpViewItem rows plus a legal row.
        /// </summary>
        private void InitializeTableViewDealInfoList()
        {
            Items = new List<HelpViewItem>();

            switch (Mvx.Resolve<INMDeviceInfoService>().Platform)
            {
                // The iOS case uses the same row types and ordering rules as the help list.
                case NMPlatform.iOS:
                    {
                        // Add padding at the top:
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 40.0f
                            }
                        );

                        // Section 1
                        Items.Add(new HelpHeaderTitleViewItem(){Title = NMResources.GetString("HelpViewList2HeaderLine1Title")});
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList2HeaderLine2Title")
                            }
                        );
                        // The same 15-high spacer splits the opening section's titles from its
                        // instructions, as in the help list.
                        Items.Add(new PaddingViewItem()
                            {
                                Height = 15.0f
                            }
                        );
                        Items.Add(new HelpInstructionViewItem(){Details = NMResources.GetString("HelpViewList2HeaderLine1Instruction")});
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2HeaderLine2Instruction")
                            }
                        );
                        // As in the help list, the card image closes section 1 and carries its
                        // separator.
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.CardIconImage,
                                HasSeparator = true
                            }
                        );

                        // Section 2
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.RestaurantIconImage
                            }
                        );
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList2RestaurantLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2RestaurantLine1Instruction")
                            }
                        );

                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2RestaurantLine2Instruction")
                            }
                        );

                        // The restaurant section here has three instructions, one more than in the
                        // help list, and the third one carries the separator.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2RestaurantLine3Instruction"),
                                HasSeparator = true
                            }
                        );

                        // Section 3
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.KioskIconImage
                            }
                        );
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList2KioskLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2KioskLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2KioskLine2Instruction")
                            }
                        );
                        // The kiosk section likewise grows to three instructions, with the
                        // separator on the last.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2KioskLine3Instruction"),
                                HasSeparator = true
                            }
                        );

                        // Section 4
                        Items.Add(new HelpHeaderImageViewItem()
                            {
                                Image = Images.McDriveIconImage
                            }
                        );
                        // The drive section has an icon, a title and then four instructions.
                        Items.Add(new HelpHeaderTitleViewItem()
                            {
                                Title = NMResources.GetString("HelpViewList2McDriveLine1Title")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2McDriveLine1Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2McDriveLine2Instruction")
                            }
                        );
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2McDriveLine3Instruction")
                            }
                        );
                        // Only the fourth instruction marks the end of the drive section.
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2McDriveLine4Instruction"),
                                HasSeparator = true
                            }
                        );

                        // Footer
                        Items.Add(new HelpInstructionViewItem()
                            {
                                Details = NMResources.GetString("HelpViewList2Legal")
                            }
                        );
                    }
                    // The legal row ends the iOS deal-info list directly after the drive section,
                    // without the 10-high spacers used in the help list.
                    break;

                // Non-iOS platforms get four combined rows using the Line1 to Line4 keys, with no
                // top-reward row.
                default:
                    {
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.SoGehtsCardIconImage,
                                Title = NMResources.GetString("HelpViewList2HeaderLine1Title"),
                                Details = NMResources.GetString("HelpViewList2HeaderLine1Instruction")
                            }
                        );
                        // As in the help list, the Line2 keys label the restaurant row here but
                        // fill the second title and instruction of the iOS opening section.
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.RestaurantIconImage,
                                Title = NMResources.GetString("HelpViewList2HeaderLine2Title"),
                                Details = NMResources.GetString("HelpViewList2HeaderLine2Instruction")
                            }
                        );
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.KioskIconImage,
                                Title = NMResources.GetString("HelpViewList2HeaderLine3Title"),
                                Details = NMResources.GetString("HelpViewList2HeaderLine3Instruction")
                            }
                        );
                        Items.Add(new AndroidHelpViewItem()
                            {
                                Image = Images.McDriveIconImage,
                                Title = NMResources.GetString("HelpViewList2HeaderLine4Title"),
                                Details = NMResources.GetString("HelpViewList2HeaderLine4Instruction")
                            }
                        );
                        // The legal row uses HelpViewList2HeaderLine5Legal, numbered after the
                        // four topic rows.
                        Items.Add(new AndroidHelpViewLegalItem()
                            {
                                Details = NMResources.GetString("HelpViewList2HeaderLine5Legal")
                            }
                        );
                    }
                    break;
            }
        }

        #endregion
    }
}
