/*
 * Lanravia back office: draws the grids (div.lr-grid, settings in data-grid), posts the forms
 * (form.lr-form) and defines Alert. Needs jQuery.
 */
(function ($, window) {
    'use strict';

    // Translations of Alert messages and of this script's own texts, "text=translation" lines.
    var dict = {};

    function addTranslate(lines) {
        String(lines || '').split(/\r?\n/).forEach(function (line) {
            var at = line.indexOf('=');
            if (at > 0) {
                dict[line.substring(0, at).trim()] = line.substring(at + 1).trim();
            }
        });
    }

    function tr(text) {
        text = text == null ? '' : String(text);
        return Object.prototype.hasOwnProperty.call(dict, text) ? dict[text] : text;
    }

    // Goes to url: 'back' (the main page when there is no history), 'reload', '' stays.
    function go(url) {
        if (!url) {
            return;
        }
        if (url === 'back') {
            if (window.history.length <= 1 && window.lrMainUrl) {
                window.location.href = window.lrMainUrl;
            } else {
                window.history.back();
            }
        } else if (url === 'reload') {
            window.location.reload();
        } else {
            window.location.href = url;
        }
    }

    function post(url, data) {
        return $.ajax({ type: 'POST', url: url, data: data, dataType: 'json' });
    }

    function failed(xhr) {
        window.Alert('请求失败，请稍后再试！' + (xhr && xhr.status ? ' (' + xhr.status + ')' : ''), 3, '', false, 'error', true);
    }

    // Shows message in a box; after seconds (if > 0), or on OK, closes it and goes to url.
    window.Alert = function (message, seconds, url, isConfirm, icon, isModal) {
        var mask = isModal ? $('<div class="lr-mask"></div>').appendTo('body') : $();
        var box = $('<div class="lr-alert"></div>').addClass(icon ? 'lr-alert-' + icon : '')
            .append($('<div class="lr-alert-text"></div>').text(tr(message)))
            .appendTo('body');
        var closed = false;
        function close() {
            if (!closed) {
                closed = true;
                box.remove();
                mask.remove();
                go(url);
            }
        }
        $('<button type="button" class="lr-alert-ok"></button>').text(tr('确定')).on('click', close).appendTo(box);
        if (seconds > 0) {
            window.setTimeout(close, seconds * 1000);
        }
        return box;
    };

    function initGrid(el) {
        var root = $(el), opt = JSON.parse(root.attr('data-grid')), page = 1, total = 0;
        var columns = opt.columns.filter(function (c) { return !c.hide; });
        var search = $('<form class="lr-search"></form>'), fields = [];
        var toolbar = $('<div class="lr-toolbar"></div>');
        var table = $('<table class="lr-table"><thead><tr></tr></thead><tbody></tbody></table>');
        var head = table.find('thead tr'), body = table.find('tbody');
        var pager = $('<div class="lr-pager"></div>');
        var info = $('<span class="lr-page-info"></span>');
        var prev = $('<button type="button"></button>').text(tr('上一页'));
        var next = $('<button type="button"></button>').text(tr('下一页'));
        addTranslate(opt.alertTranslate);

        opt.searches.forEach(function (s) {
            var field;
            if (s.control === 'select') {
                field = $('<select></select>').append($('<option value=""></option>').text(tr('全部')));
                s.options.forEach(function (o) {
                    field.append($('<option></option>').val(o.value).text(o.text));
                });
            } else {
                field = $('<input type="text" />');
                if (s.maxLength > 0) {
                    field.attr('maxlength', s.maxLength);
                }
            }
            field.attr('name', s.name).addClass(s.cssClass).val(s.defaultValue);
            fields.push({ def: s, field: field });
            search.append($('<label></label>').text(s.display + ' ').append(field), ' ');
        });
        search.append($('<button type="submit"></button>').text(tr('搜索')));
        search.on('submit', function (e) {
            e.preventDefault();
            page = 1;
            load();
        });

        opt.buttons.forEach(function (b) {
            $('<button type="button"></button>').text(b.display).addClass(b.cssClass).appendTo(toolbar).on('click', function () {
                if (b.type !== 'ToAjax' && b.type !== 'LinkSid') {
                    go(b.url);
                    return;
                }
                var ids = body.find('.lr-check:checked').map(function () { return this.value; }).get();
                if (!ids.length) {
                    window.Alert('请选择要操作的信息', 2, '', false, 'error', true);
                } else if (window.confirm(tr('确定要执行该操作吗？'))) {
                    post(b.url, { id: ids.join(',') }).done(function (r) {
                        window.Alert(r.showMessage, 2, '', false, r.success ? 'success' : 'error', true);
                        load();
                    }).fail(failed);
                }
            });
        });

        head.append($('<th class="lr-check-all"></th>').append($('<input type="checkbox" />').on('change', function () {
            body.find('.lr-check').prop('checked', this.checked);
        })));
        columns.concat(opt.rowButtons).forEach(function (c) {
            var th = $('<th></th>').text(c.display).css('text-align', c.align || '');
            if (c.width > 0) {
                th.css('width', c.width + 'px');
            }
            head.append(th);
        });

        function render(content) {
            var rows = (content && content.rows) || [];
            total = (content && content.total) || 0;
            body.empty();
            rows.forEach(function (row) {
                var line = $('<tr></tr>').appendTo(body), cell = row.cell || {};
                $('<td></td>').append($('<input type="checkbox" class="lr-check" />').val(row.id == null ? '' : row.id)).appendTo(line);
                columns.forEach(function (c) {
                    var td = $('<td></td>').addClass(c.cssClass).css('text-align', c.align || '').appendTo(line);
                    var value = cell[c.name] == null ? '' : String(cell[c.name]);
                    if (c.isHtml) {
                        td.html(value);
                    } else {
                        td.text(value);
                    }
                });
                opt.rowButtons.forEach(function (b) {
                    var url = b.url.replace('{id}', encodeURIComponent(cell[b.name] == null ? '' : cell[b.name]));
                    $('<td class="lr-row-button"></td>').append($('<a></a>').attr('href', url).text(b.display)).appendTo(line);
                });
            });
            if (!rows.length) {
                body.append($('<tr></tr>').append($('<td class="lr-empty"></td>').attr('colspan', columns.length + opt.rowButtons.length + 1).text(tr('暂无数据'))));
            }
            var pages = Math.max(1, Math.ceil(total / opt.rp));
            info.text(page + ' / ' + pages);
            prev.prop('disabled', page <= 1);
            next.prop('disabled', page >= pages);
            table.find('.lr-check-all input').prop('checked', false);
        }

        function load() {
            var data = { page: page, rp: opt.rp };
            fields.forEach(function (f) {
                var value = f.field.val() || '';
                data[f.def.name] = f.def.isTrim ? value.trim() : value;
            });
            post(opt.listUrl, data).done(function (r) {
                if (r && r.success) {
                    render(r.content);
                } else {
                    window.Alert(r ? r.showMessage : '', 3, '', false, 'error', true);
                }
            }).fail(failed);
        }

        // Coming back to the list (after an add or edit) shows the rows as they are now.
        $(window).on('pageshow', function (e) { if (e.originalEvent.persisted) { load(); } });
        prev.on('click', function () { page--; load(); });
        next.on('click', function () { page++; load(); });
        pager.append(prev, ' ', info, ' ', next);
        root.append(opt.searches.length ? search : null, opt.buttons.length ? toolbar : null, table, opt.usePager ? pager : null);
        load();
    }

    $(document).on('submit', 'form.lr-form', function (e) {
        var form = $(this), question = form.attr('data-confirm');
        e.preventDefault();
        if (question && !window.confirm(question)) {
            return;
        }
        var submit = form.find(':submit').prop('disabled', true);
        post(form.attr('data-action'), form.serialize()).done(function (r) {
            var ok = !!(r && r.success);
            if (ok && form.attr('data-reset') === 'true') {
                form[0].reset();
            }
            window.Alert(r ? r.showMessage : '', 2, ok ? (form.attr('data-success') || 'back') : (form.attr('data-fail') || ''), false, ok ? 'success' : 'error', true);
        }).fail(failed).always(function () {
            submit.prop('disabled', false);
        });
    });

    $(document).on('click', '.lr-back', function () {
        go('back');
    });

    $(function () {
        $('div.lr-grid').each(function () {
            initGrid(this);
        });
    });
}(jQuery, window));
