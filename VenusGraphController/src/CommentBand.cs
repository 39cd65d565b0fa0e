/*
 * Shows a marker's name and comment as two TeeChart annotations beside a selectable band, and
 * keeps that comment in step with the marker. Once a marker is set and IsCreated is true,
 * selection changes open or close the pair. Closing copies any edited text back into
 * Marker.Comment, and the marker's PropertyChanged events push outside changes into the
 * annotation. ShowComment clamps the band to the visible bottom-axis range and places the boxes,
 * then starts in-place editing about 200 ms later on the captured synchronization context.
 */
using System;
using System.Collections.Generic;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Styles;
using System.Drawing;
using VenusCore.Gears.Parameters;
using Microsoft.Practices.Prism.ViewModel;
using System.ComponentModel;
using System.Reflection;
using VenusCommon;
using VenusCore.Gears;

namespace VenusGraphController.UserControllers
{
    public class CommentBand : SelectableBand
    {
        /// <summary>
        /// Header annotation holding the marker's type name; its callout line points at the band.
        /// </summary>
        Annotation title;

        /// <summary>
        /// Box holding the marker's comment text, placed directly under the title.
        /// </summary>
        Annotation comment;

        Marker marker;

        public CommentBand(Steema.TeeChart.Chart c)
            : base(c)
        {
            // Both annotations start hidden and not user-editable; ShowComment activates them and
            // starts editing itself.
            this.title = new Annotation(this.Chart.Chart);
            this.comment = new Annotation(this.Chart.Chart);
            this.title.Active = false;
            this.comment.Active = false;
            this.title.AllowEdit = false;
            this.comment.AllowEdit = false;
            // The title is 14 pixels high and takes the comment's width (100) when shown, so the
            // comment box starts 14 pixels below the title's top.
            this.title.Height = 14;
            this.comment.Width = 100;
            this.comment.Height = 100;

            // The callout is a plain blue line with no arrowhead, drawn from the title to the
            // band's center.
            this.title.Callout.Transparency = 0;
            this.title.Callout.Arrow.Visible = true;
            this.title.Callout.Arrow.Color = Color.Blue;
            this.title.Callout.ArrowHead = ArrowHeadStyles.None;
            this.title.Callout.ArrowHeadDirection = ArrowHeadDirection.None;
            this.title.Callout.ArrowHeadSize = 1;
        }

        protected override void OnSelectedChanged()
        {
            // Without a marker, or before the owner marks the band as created, there is nothing to
            // show or save.
            if (this.Marker == null || IsCreated == false) return;
            if (IsSelected && CanSelect)
            {
                this.ShowComment();
            }
            else
            {
                this.CloseComment();
            }
        }

        public void CloseComment()
        {
            this.comment.EndEdit();

            // The annotation's private "edit" field is read by reflection to reach its in-place
            // TextBox, so text typed there is kept even if it has not yet reached Text.
            var textBox = comment.GetType().InvokeMember("edit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, comment, null) as System.Windows.Forms.TextBox;
            if (textBox != null)
            {
                this.comment.Text = comment.Text != textBox.Text ? textBox.Text : comment.Text;
            }

            // Only a visible comment is written back, so closing an already closed band leaves the
            // marker's comment untouched.
            if (this.Marker != null && this.comment.Active)
            {
                this.Marker.Comment = comment.Text;
            }

            this.title.Active = false;
            this.comment.Active = false;
        }

        public void ShowComment()
        {
            // Reopening closes first, which saves any pending edit.
            if (this.comment.Active) this.CloseComment();

            if (IsSmallSize) return;

            // When the band lies wholly left or right of the visible bottom-axis range, nothing is
            // shown.
            if (((Start < this.Chart.Axes.Bottom.Minimum) && End < this.Chart.Axes.Bottom.Minimum)
                || ((Start > this.Chart.Axes.Bottom.Maximum) && End > this.Chart.Axes.Bottom.Maximum)) return;

            // The band is clamped to the visible range before centering; e.g. Start -5 and End 15
            // on a 0..100 axis give 0..15 and center 7.5.
            double start = Start < this.Chart.Axes.Bottom.Minimum ? this.Chart.Axes.Bottom.Minimum : Start;
            double end = End > this.Chart.Axes.Bottom.Maximum ? this.Chart.Axes.Bottom.Maximum : End;
            double center = start + (end - start) * 0.5;
            // The callout tip sits at the vertical middle of the left axis.
            double middle = Chart.Axes.Left.Minimum + (Chart.Axes.Left.Maximum - Chart.Axes.Left.Minimum) * 0.5;
            this.title.Callout.XPosition = this.Chart.Axes.Bottom.CalcPosValue(center);
            this.title.Callout.YPosition = this.Chart.Axes.Left.CalcPosValue(middle);
            this.title.Width = comment.Width;

            // The boxes hang from 75% of the left-axis range; on a 0..200 axis that is value 150.
            double scaler = Chart.Axes.Left.Minimum + (Chart.Axes.Left.Maximum - Chart.Axes.Left.Minimum) * 0.75;

            // When the center is past half of the axis span, the boxes go 40 pixels to the left of
            // the anchor, otherwise 40 to the right; e.g. on 0..100 with center 70 and width 100,
            // Left = pixel(70) - 140.
            bool isPinChecked = (this.Chart.Axes.Bottom.Maximum - this.Chart.Axes.Bottom.Minimum) * 0.5 < center;
            int offSet = 40;
            this.title.Left = this.Chart.Axes.Bottom.CalcPosValue(center)
                + ((isPinChecked ? -(offSet + title.Width) : offSet));
            this.title.Top = this.Chart.Axes.Left.CalcPosValue(scaler);
            this.comment.Left = this.title.Left;
            this.comment.Top = this.title.Top + this.title.Height;

            // Both lines need Marker to be set; a null comment is shown as empty text.
            this.title.Text = GetMarkerName(this.marker.Type);
            this.comment.Text = this.marker.Comment ?? string.Empty;

            // Removing before adding keeps each annotation in the tool list only once across
            // repeated shows.
            this.Chart.Tools.Remove(this.title);
            this.Chart.Tools.Remove(this.comment);
            this.Chart.Tools.Add(this.title);
            this.Chart.Tools.Add(this.comment);
            this.title.Active = true;
            this.comment.Active = true;
            // This must run on a thread with a synchronization context (the UI thread), because
            // the continuation posts back through it.
            var ctxt = System.Threading.SynchronizationContext.Current;
            System.Threading.Tasks.Task.Factory
                .StartNew(() =>
                {
                    System.Threading.Thread.Sleep(200);
                })
                .ContinueWith((t) =>
                {
                    // After the delay, editing starts on the UI thread only if the comment was not
                    // closed in the meantime, and typed input is capped at 40 characters.
                    ctxt.Post(o =>
                    {
                        if (this.comment.Active)
                        {
                            this.comment.StartEdit();
                        }

                        var textBox = this.comment.GetType().InvokeMember("edit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, this.comment, null) as System.Windows.Forms.TextBox;
                            if (textBox != null)
                            {
                                textBox.MaxLength = 40;
                            }
                    }, null);
                });
        }

        /// <summary>
        /// Closing first saves any open edit into the marker before the base releases the band.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.CloseComment();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps UserMarker01 to UserMarker10 to the names in the project's dialog settings; any
        /// other type yields an empty string.
        /// </summary>
        private string GetMarkerName(MarkerType type)
        {
            string name = "";
            switch (type)
            {
                case MarkerType.UserMarker01:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01;
                    break;
                case MarkerType.UserMarker02:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02;
                    break;
                case MarkerType.UserMarker03:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03;
                    break;
                case MarkerType.UserMarker04:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04;
                    break;
                case MarkerType.UserMarker05:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05;
                    break;
                case MarkerType.UserMarker06:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06;
                    break;
                case MarkerType.UserMarker07:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07;
                    break;
                case MarkerType.UserMarker08:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08;
                    break;
                case MarkerType.UserMarker09:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09;
                    break;
                case MarkerType.UserMarker10:
                    name = Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10;
                    break;
            }
            return name;
        }

        public Marker Marker
        {
            get { return this.marker; }
            set
            {
                // Detaching from the previous marker stops its changes from reaching this band;
                // the new value is subscribed without a null check, so it must not be null.
                if (this.marker != null)
                {
                    marker.PropertyChanged -= marker_PropertyChanged;
                }
                marker = value;
                marker.PropertyChanged += marker_PropertyChanged;
            }
        }

        private void marker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Comment change is mirrored into the annotation; other properties are ignored.
            if (e.PropertyName.Equals(Extensions.GetName(() => marker.Comment)))
            {
                this.comment.Text = this.marker.Comment;
            }
        }

        /// <summary>
        /// The band reports editing while the title annotation is shown.
        /// </summary>
        public override bool IsEditing
        {
            get { return this.title.Active; }
        }

        /// <summary>
        /// Set by the owner; until it is true, selection changes neither open nor close the
        /// comment.
        /// </summary>
        public bool IsCreated { get; set; }
    }
}
